using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using renrorel;
using renrorel.ChangeTracking;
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
        public void SelectOfACachedFilterSeesRowsInsertedAndDeletedSince()
        {
            string module = "cacheTest_" + Guid.NewGuid().ToString("N"), filter = string.Format("module='{0}'", module);
            TableCache table = new TableCache("ConfigNVPs");
            Assert.Empty(table.Select(filter));
            DataRow row = table.CreateRow();
            row["id"] = DatabaseCache.AutoNumbers["ConfigNVPs"].Generate();
            row["module"] = module;
            row["name"] = "color";
            table.Insert(row);
            Assert.Single(table.Select(filter));
            table.Delete(filter);
            Assert.Empty(table.Select(filter));
        }

        [Fact]
        public void ChangeMarkedByAnotherProcessIsKeptWhenThisOneMarksItsOwn()
        {
            string name = "table_" + Guid.NewGuid().ToString("N");
            ChangeInfoMgr.MarkAsChanged(name + "_a", ChangeType.TableAltered);
            string file = (Config.DataFolder_Operational + "/changeTracking.xml").Replace('\\', '/');
            XmlSerializer serializer = new XmlSerializer(typeof(List<ChangeInfo>));
            // the other process writes the file under the same named mutex
            using (Mutex mutex = new Mutex(false, "EventsManager_CRMI_CHANGE-TRACK-FILE_{7ADC6677-1BCC-4d2a-9C15-FEF87032378E}"))
            {
                mutex.WaitOne();
                List<ChangeInfo> list;
                using (StreamReader reader = new StreamReader(file))
                    list = (List<ChangeInfo>)serializer.Deserialize(reader);
                list.Add(new ChangeInfo { ObjectName = name + "_other", ChangeType = ChangeType.TableAltered, TimeStamp = DateTime.Now });
                using (StreamWriter writer = new StreamWriter(file))
                    serializer.Serialize(writer, list);
                mutex.ReleaseMutex();
            }

            ChangeInfoMgr.MarkAsChanged(name + "_b", ChangeType.TableAltered);
            using (StreamReader reader = new StreamReader(file))
                Assert.Contains((List<ChangeInfo>)serializer.Deserialize(reader), c => c.ObjectName == name + "_other");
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
