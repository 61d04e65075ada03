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

        [Fact]
        public void ObjectThatCannotBeWrittenFailsAndLeavesTheStoredOneAsItWas()
        {
            string folder = Config.DataFolder + "\\ObjectStorage_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(folder);
            ObjectStorage<Note> storage = new ObjectStorage<Note>(folder);
            storage.Lock();
            int id = storage.Index.GenerateId("Note");
            storage.SaveObject(new Note { Text = "first" }, id);
            // a text cut in the middle of an emoji: half a surrogate pair, which XML can't hold
            Note cut = new Note { Text = "smile " + "\U0001F600".Substring(0, 1) };
            Assert.ThrowsAny<Exception>(() => storage.SaveObject(cut, id));
            Assert.ThrowsAny<Exception>(() => storage.UpdateObject(cut, id));
            Assert.Equal("first", storage.LoadObject(id).Text);
            storage.Unlock();
        }
    }
}
