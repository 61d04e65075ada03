using System;
using System.Collections.Generic;
using renrorel.FilteringConfig;
using renrorel.Reporting;
using Xunit;

namespace Tests.Renrorel
{
    public class ReportHeaderTests
    {
        [Fact]
        public void StoredReportOpensByIdAndByName()
        {
            ReportHeader monthly = new ReportHeader();
            monthly.Name = "Logons of March";
            monthly.GenerateInfo = new ReportGenerate(DateRangePatternType.Month);
            monthly.GenerateInfo.MonthMonth = MonthType.March;
            monthly.GenerateInfo.MonthYear = 2024;
            ReportHeader other = new ReportHeader();
            other.Name = "Other report";
            Assert.True(ReportHelper.SaveData(new List<ReportHeader> { other, monthly }));

            Assert.Equal("Logons of March", ReportHeader.OpenReport(monthly.ID).Name);
            ReportHeader byName = ReportHeader.OpenReport("logons of march");
            Assert.Equal(monthly.ID, byName.ID);
            Assert.Equal(new List<string> { "2024-03-01 00:00:00", "2024-03-31 23:59:59" }, byName.GenerateInfo.GetFilter().ListValue);
            Assert.Null(ReportHeader.OpenReport(Guid.NewGuid()));
        }
    }
}
