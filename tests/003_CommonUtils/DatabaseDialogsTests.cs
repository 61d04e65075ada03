using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CfgConnector;
using CommonUtils;
using DLib.v2;
using renrorel;
using renrorel.DatabaseMaintenance;
using renrorel.DbConnections;
using Xunit;

namespace Tests.CommonUtils
{
    /// <summary>
    /// The dialogs that pick the events database of a connection (folder, name, password) and the rotation rules, over the
    /// DLib stand-in's databases and the rotation settings.
    /// </summary>
    public class DatabaseDialogsTests
    {
        static string NewFolder()
        {
            string folder = Path.Combine(Config.DataFolder, "Archive " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ArchiveFolderDialogSavesTheChosenDatabaseAndRotationRules()
        {
            string folder = NewFolder();
            DLibAPI.OpenDBase(folder, "archive2024");
            DLibAPI.OpenDBase(folder, "locked", "s3cret");
            RotationSettings saved = MaintenanceSettingsMgr.LoadRotationSettings();
            try
            {
                Ui.Run(() =>
                {
                    DbConnInfo connection = new DbConnInfo();
                    DArchiveFolder dialog = new DArchiveFolder { FileConnection = connection, ShowRotationPage = true };
                    List<string> messages = new List<string>();
                    DialogResult result = DialogResult.None;
                    Ui.WithDialogs(() => result = dialog.ShowDialog(), form =>
                    {
                        // what Browse... puts in the path box
                        Ui.Find<TextBox>(form, "textBoxPath").Text = folder;
                        ComboBox names = Ui.Find<ComboBox>(form, "comboBoxDlibName");
                        Assert.Equal(new[] { "archive2024", "locked" }, names.Items.Cast<string>().OrderBy(n => n));
                        names.Text = "locked";
                        Ui.Find<Button>(form, "btnOK").PerformClick();
                        Assert.Single(messages);
                        Ui.Find<CheckBox>(form, "chkEncryptData").Checked = true;
                        Ui.Find<TextBox>(form, "edPassword").Text = "s3cret";
                        Ui.Find<TextBox>(form, "edConfirmPassword").Text = "s3cret";
                        Ui.Find<CheckBox>(form, "checkBoxEnableRotation").Checked = true;
                        Ui.Find<CheckBox>(form, "checkBoxRotateOnRecordLimit").Checked = true;
                        Ui.Find<NumericUpDown>(form, "nRecords").Value = 5000000;
                        Ui.Find<NumericUpDown>(form, "nDatabases").Value = 12;
                        Ui.Find<Button>(form, "btnOK").PerformClick();
                    }, Ui.Answer(DialogResult.OK, messages));

                    Assert.Equal(DialogResult.OK, result);
                    Assert.Equal(folder + "\\", connection.Path);
                    Assert.Equal("locked", connection.DbName);
                    Assert.True(connection.EncryptDb);
                    Assert.Equal("s3cret", connection.EncryptionPassword);
                });
                RotationSettings rotation = MaintenanceSettingsMgr.LoadRotationSettings();
                Assert.True(rotation.Enabled);
                Assert.True(rotation.RotateOnRecordLimit);
                Assert.Equal(5000000, rotation.RecordLimit);
                Assert.Equal(12, rotation.Databases);
            }
            finally
            {
                MaintenanceSettingsMgr.SaveRotationSettings(saved);
            }
        }

        [Fact]
        public void DatabaseDialogsOpenForAMissingFolderAndAConnectionWithoutName()
        {
            string missing = Path.Combine(Config.DataFolder, "Archive " + Guid.NewGuid().ToString("N"));
            Ui.Run(() =>
            {
                DArchiveFolder archive = new DArchiveFolder { FileConnection = new DbConnInfo { Path = missing, DbName = null } };
                Ui.WithDialogs(() => archive.ShowDialog(), form =>
                {
                    Assert.Equal("esmstg", Ui.Find<ComboBox>(form, "comboBoxDlibName").Text);
                    Ui.Find<Button>(form, "btnCancel").PerformClick();
                });
                DSelectDatabase select = new DSelectDatabase { FileConnection = new DbConnInfo { Path = NewFolder(), DbName = null } };
                Ui.WithDialogs(() => select.ShowDialog(), form =>
                {
                    Assert.Equal("esmstg", Ui.Find<ComboBox>(form, "comboBoxDlibName").Text);
                    Ui.Find<Button>(form, "btnCancel").PerformClick();
                });
            });
        }

        [Fact]
        public void DatabaseDialogsEncryptWhenTheConfirmationDiffersOnlyBySpaces()
        {
            Ui.Run(() =>
            {
                Func<DbConnInfo, Form>[] dialogs = { c => new DArchiveFolder { FileConnection = c }, c => new DSelectDatabase { FileConnection = c } };
                foreach (Func<DbConnInfo, Form> open in dialogs)
                {
                    DbConnInfo connection = new DbConnInfo { Path = NewFolder(), DbName = "fresh" };
                    Form dialog = open(connection);
                    DialogResult result = DialogResult.None;
                    Ui.WithDialogs(() => result = dialog.ShowDialog(), form =>
                    {
                        Ui.Find<CheckBox>(form, "chkEncryptData").Checked = true;
                        Ui.Find<TextBox>(form, "edPassword").Text = "s3cret";
                        Ui.Find<TextBox>(form, "edConfirmPassword").Text = "s3cret ";
                        Ui.Find<Button>(form, "btnOK").PerformClick();
                    });

                    Assert.Equal(DialogResult.OK, result);
                    Assert.True(connection.EncryptDb);
                    Assert.Equal("s3cret", connection.EncryptionPassword);
                }
            });
        }

        [Fact]
        public void SelectDatabaseDialogMakesANewDatabaseAndRefusesAWrongPassword()
        {
            string folder = NewFolder();
            DLibAPI.OpenDBase(folder, "locked", "s3cret");
            bool afterMaintenance = Nvps.Database.RotateAfterMaintenance, eachDay = Nvps.Database.RotateEachDay;
            long maxDatabases = Nvps.Database.RotationMaxDatabases;
            try
            {
                Ui.Run(() =>
                {
                    DbConnInfo connection = new DbConnInfo { Path = folder, DbName = "locked" };
                    DSelectDatabase dialog = new DSelectDatabase { FileConnection = connection, ShowRotationPage = true };
                    List<string> messages = new List<string>();
                    DialogResult result = DialogResult.None;
                    Ui.WithDialogs(() => result = dialog.ShowDialog(), form =>
                    {
                        Assert.Equal("locked", Ui.Find<ComboBox>(form, "comboBoxDlibName").Text);
                        Ui.Find<CheckBox>(form, "chkEncryptData").Checked = true;
                        Ui.Find<TextBox>(form, "edPassword").Text = "guess";
                        Ui.Find<TextBox>(form, "edConfirmPassword").Text = "guess";
                        Ui.Find<Button>(form, "btnOK").PerformClick();

                        Ui.WithDialogs(() => Ui.Find<Button>(form, "btnNewDatabase").PerformClick(), input =>
                        {
                            Ui.Find<TextBox>(input, "edString").Text = "locked";
                            Ui.Find<Button>(input, "btnOK").PerformClick();
                            Ui.Find<TextBox>(input, "edString").Text = "Quarter3";
                            Ui.Find<Button>(input, "btnOK").PerformClick();
                        }, Ui.Answer(DialogResult.OK, messages));
                        Assert.Equal("quarter3", Ui.Find<ComboBox>(form, "comboBoxDlibName").Text);
                        Ui.Find<RadioButton>(form, "rbAfterMaintenance").Checked = true;
                        Ui.Find<NumericUpDown>(form, "nDatabases").Value = 7;
                        Ui.Find<Button>(form, "btnOK").PerformClick();
                    }, Ui.Answer(DialogResult.OK, messages));

                    Assert.Equal(DialogResult.OK, result);
                    // the wrong password, then the name of a database that exists
                    Assert.Equal(2, messages.Count);
                    Assert.Equal("quarter3", connection.DbName);
                    Assert.Equal(folder + "\\", connection.Path);
                    Assert.False(connection.EncryptDb);
                });
                Assert.True(Nvps.Database.RotateAfterMaintenance);
                Assert.False(Nvps.Database.RotateEachDay);
                Assert.Equal(7, Nvps.Database.RotationMaxDatabases);
                DTable events = DLibAPI.GetMainDBase().GetTable("events");
                Assert.NotEmpty(events.Select("[log name] = @log AND [message] = @text", new Dictionary<string, object> { { "log", "Audit" }, { "text", "General Status - Database created: quarter3" } }));
            }
            finally
            {
                Nvps.Database.RotateAfterMaintenance = afterMaintenance;
                Nvps.Database.RotateEachDay = eachDay;
                Nvps.Database.RotationMaxDatabases = maxDatabases;
            }
        }

        [Fact]
        public void SelectDatabaseDialogLetsAReadOnlyUserMakeNoDatabase()
        {
            Ui.Run(() =>
            {
                DSelectDatabase dialog = new DSelectDatabase { FileConnection = new DbConnInfo(), IsReadOnly = true };
                List<string> messages = new List<string>();
                Ui.WithDialogs(() => dialog.ShowDialog(), form =>
                {
                    Assert.False(Ui.Find<ComboBox>(form, "comboBoxDlibName").Enabled);
                    // without the rotation page
                    Assert.Equal(1, Ui.Find<TabControl>(form, "tabProperties").TabPages.Count);
                    Ui.Find<Button>(form, "btnNewDatabase").PerformClick();
                    Ui.Find<Button>(form, "btnCancel").PerformClick();
                }, Ui.Answer(DialogResult.OK, messages));
                Assert.Single(messages);
            });
        }
    }
}
