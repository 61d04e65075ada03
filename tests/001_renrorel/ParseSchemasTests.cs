using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using renrorel.SyslogConfig;
using renrorel.SyslogInfo;
using renrorel.TextLogsConfig;
using Xunit;

namespace Tests.Renrorel
{
    public class ParseSchemasTests
    {
        [Fact]
        public void ShippedSyslogSchemaHasTwoFormatsWhoseRegexesMatchTheirLines()
        {
            SyslogParseSchema schema = SchemaCollection.Instance.Schemas.Find(s => s.SchemaName == "syslog");
            Assert.Contains("unparsed", SchemaCollection.Instance.GetNames());
            Assert.Equal(2, schema.Formats.Count);

            Match structured = Regex.Match("1 2024-01-02T03:04:05Z web01 sshd 812 ID47 - Accepted key", schema.Formats[0].Regex);
            Match bsd = Regex.Match("Jan  2 03:04:05 web01 sshd[812]: Accepted key", schema.Formats[1].Regex);
            foreach (Match match in new[] { structured, bsd })
            {
                Assert.True(match.Success);
                Assert.Equal("web01", match.Groups[schema.Fields.Find(f => f.Name == "syslog host").GroupName].Value);
                Assert.Equal("812", match.Groups["procid"].Value);
                Assert.Equal("Accepted key", match.Groups["text"].Value);
            }
            Assert.Equal(TypeCode.DateTime, schema.Fields[0].Type);
        }

        [Fact]
        public void SyslogFacilitiesAndSeveritiesAreReadAndSaved()
        {
            SyslogInfoManager manager = new SyslogInfoManager();
            List<FacilityData> facilities = manager.LoadFacilityData();
            List<SeverityData> severities = manager.LoadSeverityData();
            Assert.Equal(24, facilities.Count);
            Assert.Equal("local use 0", facilities[16].DisplayValue);
            Assert.Equal("Warning", severities.Find(s => s.Value == 4).DisplayValue);

            manager.SaveSeverityData(severities);
            manager.SaveFacilityData(facilities);
            Assert.Equal(8, new SyslogInfoManager().LoadSeverityData().Count);
        }

        [Fact]
        public void SavedTextLogSchemaIsReadBackFromTheSchemasFile()
        {
            string name = "schema_" + Guid.NewGuid().ToString("N");
            TextLogParseSchema schema = new TextLogParseSchema();
            schema.Name = name;
            schema.Type = ParseSchemaType.Custom;
            schema.Formats.Add(new renrorel.TextLogsConfig.Format { FileMask = "*.log", Regex = "^(?<text>.*)$" });
            TextLogSchemaManager.Schemas.Add(schema);
            TextLogSchemaManager.SaveSchemas();

            Assert.Contains(name, TextLogSchemaManager.SchemaNames);
            TextLogParseSchema read = TextLogSchemaManager.Schemas.Find(s => s.Name == name);
            Assert.Equal(ParseSchemaType.Custom, read.Type);
            Assert.Equal("*.log", read.Formats[0].FileMask);
        }
    }
}
