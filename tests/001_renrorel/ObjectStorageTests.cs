using System;
using System.IO;
using renrorel;
using renrorel.ObjectsStorage;
using Xunit;

namespace Tests.Renrorel
{
    public class ObjectStorageTests
    {
        public class Note
        {
            public string Text;
        }

        [Fact]
        public void StoredObjectIsFoundThroughTheFolderIndexAndLoadedBack()
        {
            string folder = Config.DataFolder + "\\ObjectStorage_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(folder);
            ObjectStorage<Note> storage = new ObjectStorage<Note>(folder);
            storage.Lock();
            int first = storage.Index.GenerateId("Note");
            int second = storage.Index.GenerateId("Note");
            storage.SaveObject(new Note { Text = "first" }, first);
            storage.SaveObject(new Note { Text = "second" }, second);
            storage.Index.GetObjectInfo("Note", second).Info.Add(new InfoNvp("title", "Second note"));
            storage.Unlock();

            ObjectStorage<Note> read = new ObjectStorage<Note>(folder);
            read.Lock();
            Assert.Equal(second, read.Index.QueryObjectId("Note", "title", "Second note"));
            Assert.Equal("second", read.LoadObject(second).Text);
            Assert.Equal(2, read.LoadAllObjects().Count);
            read.DeleteObject(second);
            Assert.Equal(-1, read.Index.QueryObjectId("Note", "title", "Second note"));
            Assert.Equal(3, read.Index.GenerateId("Note"));
            read.Unlock();
            Assert.Single(new ObjectStorage<Note>(folder).LoadAllObjects());
        }
    }
}
