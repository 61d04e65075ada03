using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NSESMSettings.NSAuthentication.NSUsers;
using renrorel;
using renrorel.Authentication;
using renrorel.UsersSettings;
using Xunit;

namespace Tests.Renrorel
{
    public class UsersTests
    {
        [Fact]
        public void LoginAcceptsOnlyTheRightPasswordAndGivesTheRightsOfTheUserAndItsGroups()
        {
            UsersManager users = new UsersManager();
            string suffix = Guid.NewGuid().ToString("N");
            users.AddGroup(new Group { Name = "Readers " + suffix, Rights = (int)Rights.Read });
            users.AddGroup(new Group { Name = "Writers " + suffix, Rights = (int)Rights.Write });
            Group readers = users.GetGroupByName("Readers " + suffix), writers = users.GetGroupByName("Writers " + suffix);
            User user = new User { Name = "user." + suffix, Password = "s3cret", Rights = 0, EmailAddress = "user@example.test", GroupsIds = new List<Guid> { readers.Id, writers.Id } };
            users.AddUser(user);
            try
            {
                Assert.NotEqual("s3cret", new C_User(user.Name).Password);
                Assert.True(AuthenticationSettings.LoginUser(user.Name, "s3cret"));
                Assert.Equal(user.Id, AuthenticationSettings.UserId);
                Assert.Equal((int)Rights.Write, AuthenticationSettings.Rights);
                Assert.False(AuthenticationSettings.LoginUser(user.Name, "S3CRET"));
                Assert.Equal(Guid.Empty, AuthenticationSettings.UserId);
                Assert.Equal(AuthenticationSettings.DefaultRights, AuthenticationSettings.Rights);
                Assert.False(AuthenticationSettings.LoginUser("nobody." + suffix, ""));

                Assert.Equal(new[] { user.Id }, users.GetUsersByGroup(writers.Id).Select(u => u.Id));
                users.DeleteGroup(writers);
                user = users.GetUserByName(user.Name);
                Assert.Equal(new[] { readers.Id }, user.GroupsIds);
                user.Name = "renamed." + suffix;
                users.UpdateUser(user);
                Assert.True(AuthenticationSettings.LoginUser(user.Name, "s3cret"));
                Assert.Equal((int)Rights.Read, AuthenticationSettings.Rights);
                Assert.Null(users.GetUserByName("user." + suffix));
            }
            finally
            {
                users.DeleteUser(user);
                users.DeleteGroup(readers);
            }
            Assert.False(AuthenticationSettings.LoginUser(user.Name, "s3cret"));
        }

        [Fact]
        public void DefaultAdministratorLogsInWithTheEmptyPasswordOnceItExists()
        {
            UsersManager users = new UsersManager();
            Assert.False(AuthenticationSettings.LoginDefaultUser());
            User admin = new User { Name = AuthenticationSettings.DefaultUser, Password = AuthenticationSettings.DefaultPass, Rights = (int)Rights.Admin, GroupsIds = new List<Guid>() };
            users.AddUser(admin);
            try
            {
                Assert.True(AuthenticationSettings.LoginDefaultUser());
                Assert.Equal((int)Rights.Admin, AuthenticationSettings.Rights);
            }
            finally
            {
                users.DeleteUser(admin);
            }
        }

        [Fact]
        public void AuthenticationSwitchIsKeptInTheEncryptedFileAndAnUnreadableFileMeansEnabled()
        {
            string file = Path.Combine(Config.DataFolder, "toolcfg_authentication");
            AuthenticationSettings.AuthenticationEnabled = false;
            Assert.False(AuthenticationSettings.AuthenticationEnabled);
            Assert.DoesNotContain("false", File.ReadAllText(file));

            AuthenticationSettings.AuthenticationEnabled = true;
            Assert.True(AuthenticationSettings.AuthenticationEnabled);

            AuthenticationSettings.AuthenticationEnabled = false;
            File.WriteAllText(file, "not an authentication file");
            Assert.True(AuthenticationSettings.AuthenticationEnabled);
            AuthenticationSettings.AuthenticationEnabled = false;
        }
    }
}
