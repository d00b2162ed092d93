/*
 * Exercises csUserInfo against the users file under the startup folder: default accounts on first
 * load, added users that persist, an empty name that is rejected, and removal. The constructor
 * deletes the file so each test starts from the defaults.
 */
using System.IO;
using System.Windows.Forms;
using WelriNex.Struct;
using Xunit;

// The code keeps its state in static Global fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelriNex.Tests
{
    /// <summary>
    /// User accounts through csUserInfo and StartupPath\System\Users.xml, as the program uses them.
    /// </summary>
    public class UserAccountTests
    {
        private static readonly string UsersFile = Application.StartupPath + "\\System\\Users.xml";

        public UserAccountTests()
        {
            File.Delete(UsersFile);
        }

        [Fact]
        public void LoadWithoutFileCreatesTheDefaultAccounts()
        {
            // With no file, Load writes the defaults; the second instance then reads them back
            // from disk.
            new csUserInfo().Load();
            Assert.True(File.Exists(UsersFile));

            csUserInfo users = new csUserInfo();
            users.Load();
            St_UserInfo user;
            Assert.True(users.CheckIn("admin", "<ADMIN_PASSWORD>", out user));
            // The default levels are admin 0, service 1 and factory 2.
            Assert.Equal(0, user._Level);
            Assert.Equal(1, users.GetUserLevel("service"));
            Assert.Equal(2, users.GetUserLevel("factory"));
        }

        [Fact]
        public void AddedUserLogsInFromANewInstance()
        {
            csUserInfo users = new csUserInfo();
            users.Load();
            // Add saves at once, so a fresh instance sees the new user.
            users.Add(new St_UserInfo { _UserName = "operator", _PassWord = "1234", _Level = 1 });

            csUserInfo reloaded = new csUserInfo();
            reloaded.Load();
            St_UserInfo user;
            Assert.True(reloaded.CheckIn("operator", "1234", out user));
            Assert.Equal(1, user._Level);
            Assert.True(reloaded.CheckIn("admin", "<ADMIN_PASSWORD>", out user));
            Assert.False(reloaded.CheckIn("operator", "4321", out user));
            Assert.False(reloaded.CheckIn("nobody", "1234", out user));
            // The password is not written to the file as the quoted value "1234".
            Assert.DoesNotContain("\"1234\"", File.ReadAllText(UsersFile));
        }

        [Fact]
        public void EmptyNameIsNotAddedAndRemoveTakesTheUserOut()
        {
            csUserInfo users = new csUserInfo();
            users.Load();
            string saved = File.ReadAllText(UsersFile);
            // An empty name is skipped: the list still holds the three defaults, and the file is
            // not rewritten.
            users.Add(new St_UserInfo { _UserName = "", _PassWord = "1234", _Level = 0 });
            Assert.Equal(3, users.getUsers().Count);
            Assert.Equal(saved, File.ReadAllText(UsersFile));

            Assert.True(users.FindUser("service"));
            users.Remove("service");
            Assert.False(users.FindUser("service"));
            // An unknown name reports level 1.
            Assert.Equal(1, users.GetUserLevel("nobody"));
        }
    }
}
