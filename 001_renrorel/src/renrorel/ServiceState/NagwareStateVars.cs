/*
 * Exposes two persisted service-state values, the date of the last nagware e-mail and the last
 * license state, as fields of the settings object named "ESM Service State.Nagware", which is
 * created on first use. Getters store and return a default when the field is absent. Failures are
 * logged and answered with that same default (DateTime.MinValue or int.MinValue) instead of an
 * exception, and setters log and drop failures.
 */
using System;

using renrorel.ServiceState;
using renrorel.ESMSettings.Data;

namespace renrorel.ServiceState
{
    public static class NagwareStateVars
    {
        public static DateTime LastNagwareEmailDate
        {
            get
            {
                try
                {
                    DObj nagwareObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Nagware");

                    // A first read writes MinValue into the settings object, so callers see
                    // MinValue both before any value is set and after an error, and cannot tell
                    // these apart.
                    if (!nagwareObj.Vals.ContainsKey("LastNagwareEmailDate"))
                    {
                        nagwareObj["LastNagwareEmailDate"] = DateTime.MinValue;
                    }

                    return (DateTime)nagwareObj["LastNagwareEmailDate"];
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }

                return (DateTime.MinValue);
            }

            set
            {
                try
                {
                    DObj lastSync = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Nagware");
                    lastSync["LastNagwareEmailDate"] = value;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
            }
        }

        public static int LastLicenseState
        {
            get
            {
                try
                {
                    DObj nagwareObj = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Nagware");

                    if (!nagwareObj.Vals.ContainsKey("LastLicenseState"))
                    {
                        nagwareObj["LastLicenseState"] = (int)int.MinValue;
                    }

                    // The unboxing cast throws if the stored value is not an int, and the catch
                    // then returns int.MinValue.
                    return (int)nagwareObj["LastLicenseState"];
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }

                return (int.MinValue);
            }

            set
            {
                try
                {
                    DObj lastSync = ConfigMgr.Settings.LookupOrCreateObjectByName("ESM Service State.Nagware");
                    lastSync["LastLicenseState"] = value;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
            }
        }
    }
}
