/*
 * The database settings as named values. The rotation rules are those that the archive dialogs
 * and the maintenance jobs share (RotationSettings, kept by MaintenanceSettingsMgr); when the
 * rotation runs, each day or after the maintenance, has no place there and is kept with the
 * other named values of the settings (ConfigNVPs, module "Database").
 */
using renrorel;
using renrorel.DatabaseMaintenance;

namespace CfgConnector
{
    public static class Nvps
    {
        public static class Database
        {
            private const string MODULE = "Database";

            private delegate void Change(RotationSettings settings);

            private static RotationSettings Rotation
            {
                get { return MaintenanceSettingsMgr.LoadRotationSettings(); }
            }

            private static void SetRotation(Change change)
            {
                RotationSettings settings = MaintenanceSettingsMgr.LoadRotationSettings();
                change(settings);
                MaintenanceSettingsMgr.SaveRotationSettings(settings);
            }

            public static bool RotationEnabled
            {
                get { return Rotation.Enabled; }
                set { SetRotation(s => s.Enabled = value); }
            }

            public static bool RotateOnRecordLimit
            {
                get { return Rotation.RotateOnRecordLimit; }
                set { SetRotation(s => s.RotateOnRecordLimit = value); }
            }

            public static long RotationRecordLimit
            {
                get { return Rotation.RecordLimit; }
                set { SetRotation(s => s.RecordLimit = value); }
            }

            public static bool RotateOnSpaceLimit
            {
                get { return Rotation.RotateOnSpaceLimit; }
                set { SetRotation(s => s.RotateOnSpaceLimit = value); }
            }

            public static long RotationSpaceLimit
            {
                get { return Rotation.SpaceLimit; }
                set { SetRotation(s => s.SpaceLimit = value); }
            }

            public static bool RotateAfterXWeeks
            {
                get { return Rotation.RotateAfterXWeeks; }
                set { SetRotation(s => s.RotateAfterXWeeks = value); }
            }

            public static long RotationAfterXWeeks
            {
                get { return Rotation.AfterXWeeks; }
                set { SetRotation(s => s.AfterXWeeks = value); }
            }

            public static bool RotateEachXMonths
            {
                get { return Rotation.RotateEachXMonths; }
                set { SetRotation(s => s.RotateEachXMonths = value); }
            }

            public static long RotationEachXMonths
            {
                get { return Rotation.EachXMonths; }
                set { SetRotation(s => s.EachXMonths = value); }
            }

            public static long RotationMaxDatabases
            {
                get { return Rotation.Databases; }
                set { SetRotation(s => s.Databases = value); }
            }

            public static bool RotationDeleteDatabases
            {
                get { return Rotation.DeleteDatabases; }
                set { SetRotation(s => s.DeleteDatabases = value); }
            }

            public static bool RotateEachDay
            {
                get { return new ConfigNVPs().GetValue(MODULE, "RotateEachDay") == "1"; }
                set { new ConfigNVPs().SetValue(MODULE, "RotateEachDay", value ? "1" : "0"); }
            }

            public static bool RotateAfterMaintenance
            {
                get { return new ConfigNVPs().GetValue(MODULE, "RotateAfterMaintenance") == "1"; }
                set { new ConfigNVPs().SetValue(MODULE, "RotateAfterMaintenance", value ? "1" : "0"); }
            }
        }
    }
}
