/*
 * Exposes the database-operations task's last run time and last run state as static properties
 * backed by the settings object "ESM Service State.Database Operations". The LastRun getter first
 * ensures that both the LastRun and StartDate keys exist. It resets LastRun to DateTime.MinValue
 * whenever the import/export schedule's start date has moved by a second or more since it was
 * recorded. Getters create missing keys with defaults, so reading can change stored settings.
 * Every accessor logs and swallows exceptions, and the getters then fall back to MinValue or 0.
 */
using System;
using renrorel.ESMSettings.Data;
using renrorel.ImportExportSettings;

namespace renrorel.ServiceState
{
    public static class DbOpsStateVars
    {
        public static DateTime LastRun
        {
            get
            {
                LANDETROLog.LogInfo("Getting LastRun.");
                try
                {
                    DObj settings = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Database Operations");
                    if (!settings.Vals.ContainsKey("LastRun"))
                    {
                        LANDETROLog.LogInfo("LastRun not found, creating and setting to MinVal.");
                        // MinValue marks the task as never run.
                        settings["LastRun"] = DateTime.MinValue;
                    }
                    if (!settings.Vals.ContainsKey("StartDate"))
                    {
                        // The first time the schedule is seen, its start date is recorded and
                        // LastRun is cleared.
                        LANDETROLog.LogInfo("StartDate not found, creating and setting LastRun to MinVal.");
                        settings["StartDate"] = ImpExpSettingsMgr.Schedule.StartDate;
                        settings["LastRun"] = DateTime.MinValue;
                    }
                    else
                    {
                        // The schedule is reloaded only when a start date is already stored, so
                        // the comparison below uses current values.
                        ImpExpSettingsMgr.ReloadData();
                        if ((DateTime)settings["StartDate"] != ImpExpSettingsMgr.Schedule.StartDate)
                        {
                            // Differences under one second are ignored: a stored 10:00:00.400
                            // against 10:00:00.900 gives 500 ms and keeps LastRun.
                            double diff = Math.Abs(((DateTime)settings["StartDate"] - ImpExpSettingsMgr.Schedule.StartDate).TotalMilliseconds);
                            if (diff >= 1000)
                            {
                                LANDETROLog.LogInfo("Start date: {0}, schedule start date: {1}", (DateTime)settings["StartDate"], ImpExpSettingsMgr.Schedule.StartDate);
                                settings["StartDate"] = ImpExpSettingsMgr.Schedule.StartDate;
                                LANDETROLog.LogInfo("StartDate changed, setting LastRun to MinVal.");
                                settings["LastRun"] = DateTime.MinValue;
                            }
                        }
                    }
                    // If the stored value is not a DateTime, the cast throws and the getter
                    // returns MinValue from the catch.
                    return (DateTime)settings["LastRun"];
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
                return DateTime.MinValue;
            }
            set
            {
                try
                {
                    LANDETROLog.LogInfo("Setting LastRun.");
                    // The setter writes only LastRun and leaves StartDate as it is.
                    ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Database Operations")["LastRun"] = value;
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
            }
        }

        public static int LastRunState
        {
            get
            {
                try
                {
                    DObj settings = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Database Operations");
                    // A missing state defaults to 0 and is stored at once.
                    if (!settings.Vals.ContainsKey("LastRunState"))
                        settings["LastRunState"] = 0;
                    return (int)settings["LastRunState"];
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Database Operations")["LastRunState"] = value;
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
            }
        }
    }
}
