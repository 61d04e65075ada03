using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Xml;
using renrorel;
using renrorel.ESMSettings.Data;
using Xunit;

namespace Tests.Renrorel
{
    public class SettingsStoreTests
    {
        private static string NewObjectPath(string name)
        {
            string folder = Config.DataFolder + "\\StoreTests_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(folder);
            return folder + "\\" + name;
        }

        private static DObjInfo NewInfo(string path, bool fullAccess)
        {
            DObjInfo info = new DObjInfo(path);
            List<string> modules = new List<string>();
            if (fullAccess)
                modules.Add(Process.GetCurrentProcess().MainModule.ModuleName.ToLowerInvariant());
            info.FullAccessProcesses = modules;
            return info;
        }

        [Fact]
        public void SavedObjectIsReadBackWithEveryValueKindAndItsSubobjects()
        {
            string path = NewObjectPath("Store Object");
            DObjInfo writer = NewInfo(path, true);
            writer.LoadObject();
            DObj obj = writer.Object.LookupOrCreateObjectByName("Advanced.syslogConfiguration");
            DateTime when = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            Guid id = Guid.NewGuid();
            obj["port"] = "1514";
            obj["count"] = 42;
            obj["when"] = when;
            obj["id"] = id;
            obj["enabled"] = true;
            obj["ints"] = new List<int> { 3, 1 };
            obj["names"] = new List<string> { "a b", "", "line\r\nnext" };
            obj["ids"] = new List<Guid> { id };
            Assert.True(writer.IsModified);
            writer.SaveObject();
            Assert.False(writer.IsModified);

            using (GZipStream gz = new GZipStream(File.OpenRead(path + ".xml.gz"), CompressionMode.Decompress))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(gz);
                Assert.Equal("1514", doc.SelectSingleNode("/DObj[@Name='Store Object']/DObj[@Name='Advanced']/DObj[@Name='syslogConfiguration']/Val[@Name='port' and @Type='String']/@Value").Value);
            }

            DObjInfo reader = NewInfo(path, false);
            reader.LoadObject();
            DObj back = reader.Object.LookupObjectByName("Store Object.Advanced.syslogConfiguration");
            Assert.Equal("1514", (string)back["port"]);
            Assert.Equal(42, (int)back["count"]);
            Assert.Equal(when, (DateTime)back["when"]);
            Assert.Equal(id, (Guid)back["id"]);
            Assert.True((bool)back["enabled"]);
            Assert.Equal(new List<int> { 3, 1 }, (List<int>)back["ints"]);
            Assert.Equal(new List<string> { "a b", "", "line\r\nnext" }, (List<string>)back["names"]);
            Assert.Equal(new List<Guid> { id }, (List<Guid>)back["ids"]);
            Assert.Equal(obj.Id, back.Id);
            Assert.Same(reader.Object, back.Parent.Parent);
            Assert.Equal(obj.GetValuesChecksum(), back.GetValuesChecksum());
        }

        [Fact]
        public void CorruptFileIsSetAsideAndTheObjectRecreated()
        {
            string path = NewObjectPath("Broken Object");
            File.WriteAllText(path + ".xml.gz", "not a settings file");

            DObjInfo info = NewInfo(path, true);
            info.LoadObject();

            Assert.NotNull(info.Object);
            Assert.Equal("Broken Object", info.Object.Name);
            DObjInfo again = NewInfo(path, false);
            again.LoadObject();
            Assert.Equal(info.Object.Id, again.Object.Id);
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(path), "Broken Object.xml.gz.corrupted.*"));
        }

        [Fact]
        public void ReadOnlyObjectSeesTheWritersSaveAndReloadsIt()
        {
            string path = NewObjectPath("Shared Object");
            DObjInfo writer = NewInfo(path, true);
            writer.LoadObject();
            DObjInfo reader = NewInfo(path, false);
            reader.LoadObject();
            Assert.True(reader.IsReadOnly);
            Assert.False(reader.IsModified);

            System.Threading.Thread.Sleep(1100);
            writer.Object["value"] = "changed";
            writer.SaveObject();

            Assert.True(reader.IsModified);
            reader.LoadObject();
            Assert.Equal("changed", (string)reader.Object["value"]);
            Assert.False(reader.IsModified);
        }

        [Fact]
        public void ObjectsAreFoundByDottedNameAndById()
        {
            DObj root = new DObj();
            root.Name = "ESM Settings";
            DObj user = root.LookupOrCreateObjectByName("Authentication.Users.admin");

            Assert.Equal("ESM Settings.Authentication.Users.admin", user.GetFullName());
            Assert.Same(user, root.LookupObjectByName("ESM Settings.Authentication.Users.admin"));
            Assert.Same(root, root.LookupObjectByName("ESM Settings"));
            Assert.Null(root.LookupObjectByName("Authentication.Users.admin"));
            Assert.Null(root.LookupObjectByName("ESM Settings.Authentication.Groups"));
            Assert.Same(user, root.LookupOrCreateObjectByName("Authentication.Users.admin"));
            Assert.Same(user.Parent, root.LookupOrCreateTLObjectByName("Authentication").LookupOrCreateTLObjectByName("Users"));
            Assert.Same(user, root.LookupObjectById(user.Id));
            Assert.Equal(4, root.GetAllObjects().Count);

            root.ClearModifiedFlag();
            Assert.True(root.DeleteObjectById(user.Id));
            Assert.True(root.IsModified);
            Assert.Null(root.LookupObjectById(user.Id));
            Assert.False(root.DeleteObjectById(user.Id));
        }
    }
}
