using System;
using System.Collections.Generic;
using System.IO;
using renrorel;
using renrorel.Common;
using renrorel.DataStructure;
using Xunit;

namespace Tests.Renrorel
{
    public class HelpersTests
    {
        [Fact]
        public void StockExDecryptsWhatItEncrypted()
        {
            string cipher = StockEx.SetData("secret text", "pass phrase", "salt1234", "SHA1", 2, "@1B2c3D4e5F6g7H8", 256);

            Assert.NotEqual("secret text", cipher);
            Assert.Equal("secret text", StockEx.GetData(cipher, "pass phrase", "salt1234", "SHA1", 2, "@1B2c3D4e5F6g7H8", 256));
            Assert.Equal("", StockEx.GetData("", "pass phrase", "salt1234", "SHA1", 2, "@1B2c3D4e5F6g7H8", 256));
        }

        [Fact]
        public void ConvertUtilsTurnsAnObjectIntoXmlAndBack()
        {
            TagEntry entry = new TagEntry { eventID = 4624, tagID = "logon" };
            string xml = ConvertUtils.ObjectToXml(entry);

            Assert.Equal("logon", ConvertUtils.ObjectFromXml<TagEntry>(xml).tagID);
            Assert.Null(ConvertUtils.ObjectFromXml<TagEntry>("not xml"));
            Assert.Equal("", ConvertUtils.ObjectToXml<TagEntry>(null));
        }

        [Fact]
        public void TagListIsSavedToAFileAndLoadedBack()
        {
            string path = Config.DataFolder + "\\tags_" + Guid.NewGuid().ToString("N") + ".xml";
            TagList list = new TagList();
            list.entries.Add(new TagEntry { eventID = 4625, tagID = "failed", osVersion = "6.1", tagName = "failed" });
            TagList.SaveTags(path, list);

            TagEntry read = TagList.LoadTags(path).entries[0];
            Assert.Equal(4625, read.eventID);
            Assert.Equal("6.1", read.osVersion);
            Assert.Null(TagList.LoadTags(path + ".missing"));
        }

        [Fact]
        public void AnonymizationPasswordInterleavesTheTwoStoredPasswords()
        {
            string old1 = EncryptionSettings.Password1, old2 = EncryptionSettings.Password2;
            try
            {
                EncryptionSettings.Password1 = "abc";
                EncryptionSettings.Password2 = "12345";
                Assert.Equal("a1b2c345", EncryptionSettings.AnonymizationPassword);
                Assert.True(EncryptionSettings.HasPassword);
                EncryptionSettings.Password2 = "";
                Assert.Equal("abc", EncryptionSettings.AnonymizationPassword);
            }
            finally
            {
                EncryptionSettings.Password1 = old1;
                EncryptionSettings.Password2 = old2;
            }
        }
    }
}
