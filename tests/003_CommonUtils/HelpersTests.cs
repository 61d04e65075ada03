using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonUtils;
using CommonUtils.Computers;
using CommonUtils.Reporter;
using FormatUtils = CommonUtils.Reporter.FormatUtils;
using renrorel;
using renrorel.Authentication;
using renrorel.FilteringConfig;
using Xunit;

namespace Tests.CommonUtils
{
    /// <summary>003's helpers without a window: computers list, formatting, filters, rights, PDF.</summary>
    public class HelpersTests
    {
        [Fact]
        public void ComputersBrowsedOnTheNetworkAreSavedAndLoadedWithTheirSelection()
        {
            Domains domains = new Domains();
            domains.Refresh();
            Domain own = domains.DomainsList.Single(d => string.Compare(d.Name, Environment.UserDomainName, true) == 0);
            own.Refresh();
            Computer self = own.Computers.Single(c => string.Compare(c.Name, Environment.MachineName, true) == 0);
            self.Selected = true;
            // a second browse keeps what is known, with its selection
            domains.Refresh();
            own.Refresh();
            Assert.Single(domains.DomainsList);
            Assert.True(Assert.Single(domains.GetAllComputers()).Selected);
            domains.DomainsList.Add(new Domain { Name = "BRANCH", Computers = { new Computer { Name = "web01", OsVersion = "6.1", ServerType = EnumerateComputers.ServerType.Server | EnumerateComputers.ServerType.Workstation } } });

            string file = Path.Combine(Config.DataFolder, "domains " + Guid.NewGuid().ToString("N") + ".xml");
            domains.SaveToFile(file);
            Domains read = Domains.LoadFromFile(file);

            Assert.Equal(new[] { own.Name, "BRANCH" }, read.DomainsList.Select(d => d.Name));
            Assert.Equal(new[] { true, false }, read.GetAllComputers().Select(c => c.Selected));
            Computer web = read.DomainsList[1].Computers.Single();
            Assert.Equal("web01", web.Name);
            Assert.Equal(EnumerateComputers.ServerType.Server | EnumerateComputers.ServerType.Workstation, web.ServerType);
            File.WriteAllText(file, "<Domains><DomainsList>");
            Assert.Empty(Domains.LoadFromFile(file).DomainsList);
            Assert.Empty(Domains.LoadFromFile(file + ".missing").DomainsList);
        }

        [Fact]
        public void FormatUtilsReadsOperatorsFromTheirNamesAndGroupsThousands()
        {
            Assert.Equal(1234567.ToString("N0"), FormatUtils.FormatNumber(1234567));
            Assert.Equal(FieldOperator.GreaterThan, FormatUtils.FormatFieldOperator("greater than"));
            Assert.Equal(FieldOperator.ValueInList, FormatUtils.FormatFieldOperator("VALUE IN LIST"));
            Assert.Equal((FieldOperator)(-1), FormatUtils.FormatFieldOperator("BETWEEN"));
            Assert.Equal(LineLinkOperator.OrNot, FormatUtils.FormatLineLinkOperator("or not"));
            Assert.Equal((LineLinkOperator)(-1), FormatUtils.FormatLineLinkOperator("XOR"));
        }

        [Fact]
        public void FiltersUtilsClonesFiltersAndChecksTypedValues()
        {
            Filter filter = new Filter { Id = Guid.NewGuid(), Name = "failed logons", Priority = 3 };
            filter.Lines.Add(new FilterLine(LineLinkOperator.Or) { FieldName = "event id", FieldOperator = FieldOperator.Equal, StringValue = "4625", OpenedBracketsCount = 1, NegateResult = true });
            filter.Lines.Add(new FilterLine { FieldName = "date", FieldOperator = FieldOperator.Occured, IntervalValue = TimeInterval.LAST_7, ClosedBracketsCount = 1 });
            Filter copy = FiltersUtils.CloneFilter(filter);
            Assert.Equal(filter.Lines.Select(l => l.GetDisplayValue(false)), copy.Lines.Select(l => l.GetDisplayValue(false)));
            Assert.NotSame(filter.Lines[0], copy.Lines[0]);
            Assert.Equal(filter.Id, copy.Id);

            Assert.Equal(FieldType.Int, FiltersUtils.GetFieldType(TypeCode.Int32));
            Assert.Equal(FieldType.String, FiltersUtils.GetFieldType(TypeCode.String));
            Assert.Equal(FieldType.DateTime, FiltersUtils.GetFieldType(TypeCode.DateTime));
            Assert.Equal(FieldType.String, FiltersUtils.GetFieldType(TypeCode.Object));

            Assert.Equal("42", FiltersUtils.VerifyFieldValue("42", FieldType.Numeric));
            Assert.Equal("", FiltersUtils.VerifyFieldValue("4x2", FieldType.Numeric));
            Assert.Equal(2.5.ToString(), FiltersUtils.VerifyFieldValue(2.5.ToString(), FieldType.Real));
            Assert.Equal(new DateTime(1, 1, 1, 14, 30, 0).ToLongTimeString(), FiltersUtils.VerifyFieldValue("14:30", FieldType.Time));
            string day = new DateTime(2024, 5, 17).ToString("d");
            Assert.Equal(day, FiltersUtils.VerifyFieldValue(day, FieldType.Date));
            Assert.Equal("", FiltersUtils.VerifyFieldValue("yesterday", FieldType.Date));
            Assert.Equal("", FiltersUtils.VerifyFieldValue("yesterday", FieldType.DateTime));
            Assert.Equal("any text", FiltersUtils.VerifyFieldValue("any text", FieldType.Text));

            DisplayValues severities = new DisplayValues { ValuesMap = { new StringPair("3", "Error"), new StringPair("4", "Warning") } };
            Assert.Equal("4", FiltersUtils.GetValueForDefaultField(severities, "warning"));
            Assert.Equal("3", FiltersUtils.GetValueForDefaultField(severities, "Err"));
            Assert.Equal("", FiltersUtils.GetValueForDefaultField(severities, "Critical"));
        }

        [Fact]
        public void FiltersUtilsFindsANameAmongTheStoredQueriesOrAFiltersSubfilters()
        {
            string name = "query " + Guid.NewGuid().ToString("N");
            Filter query = new Filter { Id = Guid.NewGuid(), Name = name };
            Filter parent = new Filter { Name = "parent" };
            parent.SubFilters.Add(query);
            Assert.True(FiltersUtils.ExistsFilterName(parent, name));
            Assert.False(FiltersUtils.ExistsFilterName(parent, name.ToUpperInvariant()));

            Assert.False(FiltersUtils.ExistsFilterName(null, name));
            FilteringConfig.QueryFilters[query.Id.ToString()] = query;
            FilteringConfig.SaveFilters();
            try
            {
                Assert.True(FiltersUtils.ExistsFilterName(null, name));
            }
            finally
            {
                FilteringConfig.QueryFilters.Remove(query.Id.ToString());
                FilteringConfig.SaveFilters();
            }
        }

        [Fact]
        public void UserRightsPolicyGivesEachFeatureTheRightsOfTheUser()
        {
            Guid user = Guid.NewGuid();
            UserRightsPolicy policy = new UserRightsPolicy();
            policy.CreateUserRightsPolicy(Rights.Write, user);
            policy.SetRightPolicy("Options.Users", Rights.Admin);
            Assert.Equal(user, policy.UserId);
            Assert.Equal(Rights.Write, policy.GetRightPolicy("Monitor.EnableSyslogServer"));
            Assert.Equal(Rights.Write, policy.GetRightPolicy("Licensing"));
            Assert.Equal(Rights.Admin, policy.GetRightPolicy("Options.Users"));
            Assert.Equal(Rights.Read, policy.GetRightPolicy("Options.Unknown"));
        }

        [Fact]
        public void PdfConverterTurnsAnHtmlReportIntoAPdf()
        {
            string name = Path.Combine(Config.DataFolder, "report " + Guid.NewGuid().ToString("N"));
            File.WriteAllText(name + ".html", "<html><body><h1>Failed logons</h1><table><tr><td>web01</td><td>12</td></tr></table></body></html>");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // the program hands it paths with backslashes
                PDFConverterUtils.SimpleConvert(name.Replace('/', '\\') + ".html", name.Replace('/', '\\') + ".pdf");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Report generation succeeded!", output.ToString());
            byte[] pdf = File.ReadAllBytes(name + ".pdf");
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
            Assert.True(pdf.Length > 1000);
        }
    }
}
