using System;
using System.Collections.Generic;
using System.Xml;
using renrorel;
using renrorel.DbStructure;
using renrorel.ExtTagsSettings;
using renrorel.XmlCaching;
using Xunit;

namespace Tests.Renrorel
{
    /// <summary>The accessors of the toolcfg_* files: each value is written, saved, and read back by a new accessor from the file.</summary>
    public class LegacyXmlSettingsTests
    {
        private static string NewValue()
        {
            return Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void AlertingOptionAndMailServerAreReadBackFromTheFile()
        {
            string timeout = NewValue(), host = NewValue();
            AlertingOptions options = new AlertingOptions();
            options.SetProperty("SmtpTimeout", timeout);
            long id = options.AddMailServer();
            options.SetMailServerProperty("Host", host);
            Assert.Equal(0, options.SaveUpdates());

            AlertingOptions read = new AlertingOptions();
            Assert.Equal(timeout, read.GetProperty("SmtpTimeout"));
            Assert.True(read.MoveToMailServerById(id));
            Assert.Equal(host, read.GetMailServerProperty("Host"));
            Assert.Equal(id + 1, new AlertingOptions().AddMailServer());
        }

        [Fact]
        public void SmsProviderIsFoundByNameInTheFile()
        {
            string name = NewValue();
            SmsProviders providers = new SmsProviders();
            long id = providers.AddProvider();
            providers.SetProperty("ProviderName", name);
            providers.SetProperty("Url", "http://127.0.0.1/sms");
            Assert.Equal(0, providers.SaveUpdates());

            SmsProviders read = new SmsProviders();
            Assert.Equal(id, read.MoveToProviderByName(name.ToUpperInvariant()));
            Assert.Equal("http://127.0.0.1/sms", read.GetProperty("Url"));
        }

        [Fact]
        public void CommsOptionServicePropertyAndTemplateAreReadBackFromTheFile()
        {
            string option = NewValue(), address = NewValue(), text = NewValue();
            LandetroComms comms = new LandetroComms();
            Assert.True(comms.Configuration.MoveToOptionByName("Service"));
            comms.Configuration.SetOptionAttribute("timeout", option);
            Assert.True(comms.Services.MoveToPropertyById("Email", "1"));
            comms.Services.SetPropProperty("Value", address);
            Assert.True(comms.Templates.MoveToTemplateByName("Alert"));
            comms.Templates.SetTemplateProperty("Text", text);
            comms.SaveUpdates();

            LandetroComms read = new LandetroComms();
            Assert.True(read.Configuration.MoveFirstOption());
            Assert.Equal(option, read.Configuration.GetOptionAttribute("timeout"));
            Assert.True(read.Services.MoveFirstProperty("Email"));
            Assert.Equal(address, read.Services.GetPropProperty("Value"));
            Assert.True(read.Templates.MoveFirstTemplate());
            Assert.Equal(text, read.Templates.GetTemplateProperty("Text"));
        }

        [Fact]
        public void CommsWithoutItsFileFindNoOptionServiceOrTemplate()
        {
            string file = System.IO.Path.Combine(Config.DataFolder, "toolcfg_gficomms.xml");
            System.IO.File.Move(file, file + ".away");
            try
            {
                LandetroComms comms = new LandetroComms();
                Assert.False(comms.Configuration.MoveFirstOption());
                Assert.False(comms.Services.MoveFirstService());
                Assert.False(comms.Templates.MoveFirstTemplate());
            }
            finally
            {
                System.IO.File.Move(file + ".away", file);
            }
        }

        [Fact]
        public void DatabaseSettingIsReadBackFromTheFile()
        {
            string server = NewValue();
            DatabaseSettings settings = new DatabaseSettings();
            settings.SetProperty("Server", server);
            Assert.Equal(0, settings.SaveUpdates());

            Assert.Equal(server, new DatabaseSettings().GetProperty("Server"));
        }

        [Fact]
        public void ModuleSettingStringIsReadBackFromTheFile()
        {
            string id = "S_" + NewValue();
            Settings settings = new Settings();
            settings.SetModule("renrorel");
            settings.SetString(id, "{0} of {1}");
            Assert.Equal(0, settings.SaveUpdates());

            Settings read = new Settings();
            read.SetModule("renrorel");
            Assert.Equal("2 of 3", read.GetFormatedString(id, 2, 3));
        }

        [Fact]
        public void ShippedStringsBrandingMenuAndValueNamesAreRead()
        {
            ResStrings strings = new ResStrings();
            strings.SetModule("renrorel");
            Assert.Equal("Monitored machine", strings.GetString("IDS_events_monitored_x0020_machine"));

            Assert.Equal("LANDETRO ESM", new Branding().GetProperty("ProductNameLong"));
            Assert.Equal("Error", FieldValuesInfo.GetDisplayValue("Type", "1"));

            FxMenu menu = new Framework().MainMenu;
            Assert.Equal(6, menu.ChildMenusCount);
            FxMenu help = menu.GetFirstChildMenu();
            while (help.GetProperty("name") != "Help")
                help = menu.GetNextChildMenu();
            Assert.Equal("Licensing", help.GetFirstChildMenu().GetProperty("name"));
        }

        [Fact]
        public void BrowserFilterGroupWithAFilterLineIsReadBackFromTheFile()
        {
            string group = NewValue(), filter = NewValue();
            EvtViewer viewer = new EvtViewer();
            viewer[1].AddGroup(group);
            viewer[1].Filters.AddFilter(filter);
            viewer[1].Filters.Lines.AddLine();
            viewer[1].Filters.Lines.SetProperty("Value", "sshd");
            Assert.Equal(0, viewer.SaveUpdates());

            EvtViewer.Groups groups = new EvtViewer()[1];
            Assert.True(groups.MoveToGroupByName(group));
            Assert.True(groups.Filters.MoveToFilterByName(filter));
            Assert.Equal(1, groups.Filters.Lines.MoveFirstLine());
            Assert.Equal("sshd", groups.Filters.Lines.GetProperty("Value"));
        }

        [Fact]
        public void BrowserColourWithAConditionIsReadBackFromTheFile()
        {
            string name = NewValue();
            EvtViewerColors colors = new EvtViewerColors();
            int id = colors.AddColor(name);
            colors.SetProperty("Color", "#FF0000");
            colors.Conditions.AddCondition();
            colors.Conditions.SetProperty("Field", "severity");
            Assert.Equal(0, colors.SaveUpdates());

            EvtViewerColors read = new EvtViewerColors();
            Assert.True(read.MoveToColorById(id));
            Assert.Equal(name, read.GetProperty("Name"));
            Assert.Equal(1, read.Conditions.MoveFirstCondition());
            Assert.Equal("severity", read.Conditions.GetProperty("Field"));
        }

        [Fact]
        public void BrowserColumnWidthIsReadBackFromTheFile()
        {
            string width = NewValue();
            EvtViewerColumns columns = new EvtViewerColumns();
            Assert.Equal("id", columns.MoveFirstColumn((int)LogType.Syslog));
            Assert.True(columns.MoveToColumnById((int)LogType.Syslog, "message"));
            columns.SetProperty("Width", width);
            Assert.Equal(0, columns.SaveUpdates());

            EvtViewerColumns read = new EvtViewerColumns();
            Assert.True(read.MoveToColumnById((int)LogType.Syslog, "message"));
            Assert.Equal(width, read.GetProperty("Width"));
        }

        [Fact]
        public void ExternalTagsAndSqlScriptsAreReadBackFromTheirFiles()
        {
            string name = NewValue();
            ExtTagsManager tags = new ExtTagsManager();
            List<ExtTagData> list = tags.LoadExtTags();
            ExtTagData tag = new ExtTagData();
            tag.Hash = "h" + name;
            tag.Name = name;
            list.Add(tag);
            tags.SaveExtTags(list);
            Assert.Contains(new ExtTagsManager().LoadExtTags(), t => t.Hash == "h" + name && t.Name == name);

            SqlScriptsManager scripts = new SqlScriptsManager();
            List<SqlScriptData> sql = scripts.LoadSqlScripts();
            SqlScriptData script = new SqlScriptData();
            script.Name = name;
            script.Sql = "select count(*) from events where id > 0";
            sql.Add(script);
            scripts.SaveSqlScripts(sql);
            Assert.Contains(new SqlScriptsManager().LoadSqlScripts(), s => s.Name == name && s.Sql == script.Sql);
        }

        [Fact]
        public void CachedXmlFileChangeIsCommittedToTheFile()
        {
            string name = NewValue();
            XmlFileCache cache = XmlCache.Files["toolcfg_impExpJobs.xml"];
            XmlDocument document = cache.Document;
            XmlElement job = document.CreateElement("Job");
            job.SetAttribute("name", name);
            document.DocumentElement.FirstChild.AppendChild(job);
            cache.MarkAsChanged();
            cache.CommitChanges();

            Assert.False(cache.IsChanged);
            XmlDocument read = new XmlFileCache("toolcfg_impExpJobs.xml").Document;
            Assert.NotNull(read.SelectSingleNode("SELMConfiguration/Configuration/Job[@name='" + name + "']"));
        }
    }
}
