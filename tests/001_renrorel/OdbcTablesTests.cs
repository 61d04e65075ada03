using System;
using System.Data;
using renrorel;
using renrorel.DatabaseCaching;
using renrorel.PannelSettings;
using Xunit;

namespace Tests.Renrorel
{
    public class OdbcTablesTests
    {
        [Fact]
        public void ConfigNVPsValueIsWrittenAndReadThroughTheConfigDatabase()
        {
            string module = "nvpTest_" + Guid.NewGuid().ToString("N");
            ConfigNVPs nvps = new ConfigNVPs();
            nvps.SetValue(module, "color", "blue");
            nvps.SetValue(module, "size", "it's 3");
            nvps.SetValue(module, "color", "green");

            Assert.Equal("green", nvps.GetValue(module, "color"));
            Assert.Equal("it's 3", nvps.GetConfigNVPsForModule(module)["size"]);

            Config.ResetConnection();
            TableCache fresh = new TableCache("ConfigNVPs");
            Assert.Equal(2, fresh.Select(string.Format("module='{0}'", module)).Length);
        }

        [Fact]
        public void ViewAndItsPannelAreReadAndUpdatedThroughTheirTables()
        {
            string name = "view_" + Guid.NewGuid().ToString("N");
            TableCache views = DatabaseCache.Tables["Views"];
            DataRow row = views.CreateRow();
            int viewId = DatabaseCache.AutoNumbers["Views"].Generate();
            row["id"] = viewId;
            row["name"] = name;
            row["rows"] = 2;
            row["cols"] = 3;
            views.Insert(row);
            views.CommitChanges();
            TableCache pannels = DatabaseCache.Tables["PannelInfo"];
            DataRow pannelRow = pannels.CreateRow();
            pannelRow["id"] = DatabaseCache.AutoNumbers["PannelInfo"].Generate();
            pannelRow["name"] = "pannel of " + name;
            pannelRow["status"] = "open";
            foreach (string column in new[] { "width", "height", "column", "columnSpan", "row", "rowSpan" })
                pannelRow[column] = 1;
            pannelRow["viewId"] = viewId;
            pannels.Insert(pannelRow);
            pannels.CommitChanges();

            PannelManager manager = new PannelManager();
            ViewInfo view = manager.GetViewInfo(name);
            view.Cols = 4;
            manager.UpdateViewInfo(view);
            PannelInfo pannel = manager.GetPannelInfosForView(viewId)[0];
            pannel.Column = 2;
            manager.UpdatePannelInfo(pannel);

            Assert.Equal(4, new TableCache("Views").Select(string.Format("name='{0}'", name))[0]["cols"]);
            Assert.Equal(2, manager.GetViewInfo(name).Rows);
            Assert.Equal(2, new TableCache("PannelInfo").Select(string.Format("viewId={0}", viewId))[0]["column"]);
            Assert.Equal("open", manager.GetPannelInfo("pannel of " + name).Status);
        }

        [Fact]
        public void ChangeTimeOfTheRunningModuleIsRecorded()
        {
            DateTime before = DateTime.Now.AddSeconds(-1);
            ConfigurationChanges.UpdateLastChangeDateForModule();
            DateTime recorded = ConfigurationChanges.GetLastChangeDateForModule(ConfigurationChanges.GetExecutableName());

            Assert.InRange(recorded, before, DateTime.Now);
            Assert.True(ConfigurationChanges.GetLastChangeDate() >= recorded);
            Assert.Equal(recorded, ConfigurationChanges.GetLastChangeDateForModule(ConfigurationChanges.GetExecutableName()));
        }
    }
}
