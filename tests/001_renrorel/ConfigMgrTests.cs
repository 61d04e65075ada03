using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using NSESMSettings.NSAdvancedSettings.NSSyslogSettings;
using renrorel;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;
using Xunit;

namespace Tests.Renrorel
{
    public class ConfigMgrTests
    {
        /// <summary>Builds a small program beside the tests (so it has their Data folder and renrorel.dll) and runs it.</summary>
        internal static string RunProgram(string exeName, string mainBody, string args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", folder + "renrorel.dll" }, folder + exeName);
            parameters.GenerateExecutable = true;
            string source = "using System; using renrorel; using renrorel.ESMSettings;\n"
                + "static class Program { static void Main(string[] args) { " + mainBody + " } }";
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");

            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + folder + exeName + "\" " + args);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output.Trim();
            }
        }

        [Fact]
        public void AccessorValueIsSavedAndReadBackByANewProcess()
        {
            string old = O_SyslogSettings.Port;
            try
            {
                O_SyslogSettings.Port = "1514";
                ConfigMgr.FlushSettings();

                Assert.True(File.Exists(Config.DataFolder_Settings + "\\ESM Settings\\Advanced Settings.xml.gz"));
                string read = RunProgram("settingsreader.exe",
                    "Console.WriteLine(NSESMSettings.NSAdvancedSettings.NSSyslogSettings.O_SyslogSettings.Port);", "");
                Assert.Equal("1514", read);
            }
            finally
            {
                O_SyslogSettings.Port = old;
                ConfigMgr.FlushSettings();
            }
        }

        [Fact]
        public void RefreshReloadsAnObjectAnotherProcessChanged()
        {
            string folder = Config.DataFolder + "\\RefreshTest_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "\\settingsIni.xml", "<settings>"
                + "<object><name>ESM Settings</name><full_access></full_access></object>"
                + "<object><name>General Settings</name><full_access></full_access></object>"
                + "<object><name>Shared</name><full_access>settingswriter.exe</full_access></object></settings>");

            SettingsStorage original = ConfigMgr.Settings;
            ConfigMgr.CfgMutex.WaitOne();
            ConfigMgr.Settings = new SettingsStorage(folder);
            ConfigMgr.CfgMutex.Release();
            try
            {
                Assert.Null(ConfigMgr.LObj("Shared.Job"));
                System.Threading.Thread.Sleep(1100);

                RunProgram("settingswriter.exe",
                    "ConfigMgr.Settings = new SettingsStorage(args[0]); ConfigMgr.LocObj(\"Shared.Job\")[\"State\"] = \"done\";",
                    "\"" + folder + "\"");

                DObj job = null;
                for (int i = 0; i < 24 && job == null; i++)
                {
                    System.Threading.Thread.Sleep(500);
                    job = ConfigMgr.LObj("Shared.Job");
                }
                Assert.NotNull(job);
                Assert.Equal("done", (string)job["State"]);
            }
            finally
            {
                ConfigMgr.CfgMutex.WaitOne();
                ConfigMgr.Settings = original;
                ConfigMgr.CfgMutex.Release();
            }
        }

        private static ActionType s_action;

        private static ActionType Confirm(string name)
        {
            return s_action;
        }

        [Fact]
        public void MergeTakesTheImportOrAddsItBesideAsTheCallbackChooses()
        {
            DObj local = new DObj();
            local.Name = "ESM Settings";
            DObj admin = local.LookupOrCreateObjectByName("Authentication.Users.admin");
            admin["Email"] = "old@example.test";
            admin["Description"] = "local only";

            DObj import = admin.CloneObject();
            import["Email"] = "new@example.test";
            import.LookupOrCreateTLObjectByName("Filter")["Lines"] = 2;

            ESMSettingsManager.SetConfimationCallback(null);
            Assert.Equal("ESM Settings.Authentication.Users.admin", admin.MergeObject(import, true));
            Assert.Equal("new@example.test", (string)admin["Email"]);
            Assert.Equal("local only", (string)admin["Description"]);
            Assert.Equal(2, (int)admin.LookupObjectByName("admin.Filter")["Lines"]);

            import["Email"] = "other@example.test";
            ESMSettingsManager.SetConfimationCallback(new ConfirmationCallback(Confirm));
            try
            {
                s_action = ActionType.KeepExisting;
                admin.MergeObject(import, true);
                Assert.Equal("new@example.test", (string)admin["Email"]);

                s_action = ActionType.AddNew;
                string added = admin.MergeObject(import, true);
                Assert.Equal("ESM Settings.Authentication.Users.admin (2)", added);
                DObj copy = local.LookupObjectByName(added);
                Assert.Equal("other@example.test", (string)copy["Email"]);
                Assert.NotEqual(admin.Id, copy.Id);
                Assert.Equal("new@example.test", (string)admin["Email"]);
            }
            finally
            {
                ESMSettingsManager.SetConfimationCallback(null);
            }

            import["Email"] = "older@example.test";
            import.SetLastModTime(admin.LastModTime.AddDays(-1));
            admin.MergeObject(import, false);
            Assert.Equal("new@example.test", (string)admin["Email"]);
        }
    }
}
