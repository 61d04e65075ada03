/*
 * Decides, after each check run, whether a CheckResult becomes a monitoring event row, and keeps a
 * per-check, per-computer run history to make that decision. Publish looks up the history record
 * and applies the recovery, trigger-type and repeat rules from ActionEvents. When those rules
 * pass, it sends a monitor notification for errored results and queues a row on DRowWriter. Its
 * finally block then updates the history and, unless the call is flagged as generate-on-check,
 * feeds a DashboardCollector item. GetDRow builds the row from GetCommonDRow's shared columns, the
 * check-specific columns and the CheckResult's own browse columns, and WriteColumn encodes each
 * value as a byte array chosen by its runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using DLibCommon;
using DLibCommon.Row;

using DLibConnector;
using DLib.v2;
using Monitorop = monitorop;

using landetro.NSM.Attributes;

using renrorel;

namespace landetro.NSM.Checks
{
    public class CheckResultHelper
    {
        #region last run

        /// <summary>
        ///     An dictionary with the guid for check properties as key and <see cref="LastRunClass" />
        ///     as the dictionary value
        /// </summary>
        private static readonly Dictionary<string, LastRunClass> __lastRunList = new Dictionary<string, LastRunClass>();

        /// <summary>
        ///     Publish <see cref="CheckResult" /> event
        /// </summary>
        /// <param name="args">
        ///     0: <see cref="CheckResult" />
        ///     1: <see cref="landetro.NSM.Properties.ActionEvents" />
        ///     2: <see cref="bool" />
        ///     - generate on check
        /// </param>
        public static void Publish(object[] args)
        {
            NSMLog.LogInfo("Enter - CheckResultHelper.Publish");
            var checkResult = args[0] as CheckResult;
            var actionEvents = args[1] as landetro.NSM.Properties.ActionEvents;
            // The third element is unboxed directly, so the caller must pass a bool there; when it
            // is true, the dashboard update in the finally block is skipped.
            var generateOnCheck = (bool)args[2];

            // Returning here, before the try, leaves the run history and the dashboard untouched
            // for a null result.
            if (checkResult == null)
            {
                NSMLog.LogInfo("publish check result: check is null ");
                return;
            }

            var allProperties = checkResult.DetachedClone;
            var id = allProperties.Id;
            var computerName = checkResult.ComputerName ?? string.Empty;

            // The first call for this computer and check creates and stores a fresh record with Nr
            // 0, so Nr counts the earlier Publish calls for this key that reached the finally
            // block.
            var lr = GetLastRun(id, computerName);
            var generate = false;
            try
            {
                // Recovery rule: a state change is reported when Nr is above 0 and the stored
                // outcome differs from this one. For example, a check that failed last time and
                // now succeeds gives generate true, while the very first run never counts because
                // Nr is still 0.
                if (actionEvents.GenerateAuditEventAfterRecoverState)
                    generate = lr.Nr != 0 && !(lr.Succeeded == checkResult.Succeeded);
                if (generate)
                {
                    // A state-change row is queued at once, bypassing the trigger-type and
                    // RunEvery filters and the monitor notification; the finally block still
                    // records it as a generation.
                    WriteDRow(checkResult);
                    return;
                }

                // Succeeds and Fails restrict events to that outcome; any other trigger type
                // generates on both outcomes.
                switch (actionEvents.GenerateTriggerType)
                {
                    case landetro.NSM.Properties.GenerateTriggerTypes.Succeeds:
                        generate = checkResult.Succeeded;
                        break;
                    case landetro.NSM.Properties.GenerateTriggerTypes.Fails:
                        generate = !checkResult.Succeeded;
                        break;
                    default:
                        generate = true;
                        break;
                }

                if (!generate)
                    return;

                // Repeat rule, based on the stored record: Continuous keeps the decision,
                // RunOnlyOnce allows an event only while LastGenerateDate is still
                // DateTime.MinValue, and an unlisted value also keeps the decision.
                switch (actionEvents.RunEvery)
                {
                    case landetro.NSM.Properties.ActionEventsRunEvery.Continuous:
                        break;
                    case landetro.NSM.Properties.ActionEventsRunEvery.RunOnlyOnce:
                        generate = lr.LastGenerateDate == DateTime.MinValue;
                        break;
                    case landetro.NSM.Properties.ActionEventsRunEvery.RunMultipleTimes:
                        // Time throttle in UTC: with the last generation at 10:00 and
                        // RunEveryMinutes 15, runs before 10:15 are suppressed and a run at 10:15
                        // or later generates.
                        generate = (lr.LastGenerateDate == DateTime.MinValue) ||
                                   (lr.LastGenerateDate.AddMinutes(actionEvents.RunEveryMinutes) <=
                                    DateTime.UtcNow);
                        break;
                    case landetro.NSM.Properties.ActionEventsRunEvery.RunMultipleNumbers:
                        // Count throttle on the runs seen before this one: with RunEveryMessages
                        // 3, the Nr values 0, 3 and 6 pass, so the first, fourth and seventh runs
                        // generate.
                        generate = ((lr.Nr % actionEvents.RunEveryMessages) == 0);
                        break;
                }

                if (!generate)
                    return;

                // The notification goes out before the row is queued, and it only does anything
                // when the result carries an error.
                Ex.TraceWnd($"Write dbrow: {allProperties.GeneralPropeties.Name} {id}");
                // checkResult will generate alerts on monitor service
                SendNotificationToMonitor(checkResult);

                // do the row write
                WriteDRow(checkResult);
            }
            finally
            {
                // The finally block runs on every return inside the try, so each published result
                // bumps Nr and LastRunDate; LastGenerateDate moves only when generate ended true.
                UpdateLastRun(id, computerName, checkResult.Succeeded, generate);
                // A run flagged as generate-on-check does not reach the dashboard from here.
                if (!generateOnCheck)
                    ToDashboardCollector(checkResult.Succeeded, allProperties, computerName, generate);
            }
        }

        /// <summary>
        ///     Send notification to monitor service
        /// </summary>
        /// <param name="checkResult">The check result</param>
        private static void SendNotificationToMonitor(CheckResult checkResult)
        {
            // Only results flagged through SetErrorOcurred produce a monitor message, and its text
            // is LastError.
            if (!checkResult.ErrorOcurred)
                return;

            try
            {
                var message = new Monitorop.MonitorData.Message
                {
                    JobId = "N/A",
                    LogName = "Monitoring",
                    Machine = checkResult.ComputerName,
                    MessageText = checkResult.LastError,
                    Source = Monitorop.MonitorData.MessageSource.NSM_CHECKS,
                    Type = Monitorop.MonitorData.MessageType.Error
                };

                Monitorop.MonitorDataManager.AddNotificationObject(message);
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a monitor failure does not stop
                // Publish from queuing the row afterwards.
                NSMLog.LogException(ex);
            }
        }

        /// <summary>
        ///     Collect information and send to <see cref="DashboardCollector" />
        /// </summary>
        /// <param name="succeeded">True if the check was successful</param>
        /// <param name="allProperties">AllProperties object</param>
        /// <param name="computerName">Computer name where the check was made</param>
        /// <param name="generate">True if NSM should generate events</param>
        private static void ToDashboardCollector(bool succeeded, landetro.NSM.Properties.AllProperties allProperties,
            string computerName, bool generate)
        {
            try
            {
                NSMLog.LogInfo("To Dashboard Collector");
                // An empty computer name skips the item with a warning, as does a custom
                // properties type without a CTAttribute; when present, that attribute's
                // Description becomes the check type.
                if (string.IsNullOrEmpty(computerName))
                {
                    var error = Ex.Translate("ToDashboardCollector-> Computer name not found for {0}, {1}");
                    error = string.Format(error, allProperties.GeneralPropeties.Name, allProperties.Id);

                    NSMLog.LogWarning(error);
                    return;
                }

                var ct = Ex.FindFirstAttribute<CTAttribute>(allProperties.CustomPropertiesObject.GetType());
                if (ct == null)
                {
                    NSMLog.LogWarning(Ex.Translate("CTAttribute not found: ") +
                                      allProperties.CustomPropertiesObject.GetType().FullName);
                    return;
                }

                // Each item describes one run: the if/else below sets either SucceedCount or
                // FailedCount to 1, and GeneratedEvents is 1 only when Publish decided to
                // generate.
                var item = new DashboardItem
                {
                    CheckId = allProperties.Id,
                    CheckName = allProperties.GeneralPropeties.Name,
                    CheckType = ct.Description,
                    ComputerName = computerName,
                    GeneratedEvents = (generate ? 1 : 0)
                };
                var linux = Ex.FindFirstAttribute<LinuxAttribute>(allProperties.CustomPropertiesObject.GetType());
                // IsLinux follows the presence of LinuxAttribute on the custom properties type,
                // the same test GetDRow uses for the os family column.
                item.IsLinux = !(linux == null);

                if (succeeded)
                    item.SucceedCount = 1;
                else
                    item.FailedCount = 1;

                DashboardCollector.Instance.AddToBuffer(item);
            }
            catch (Exception ex)
            {
                NSMLog.LogException(ex);
            }
        }

        /// <summary>
        ///     Add row to write queue
        /// </summary>
        /// <param name="checkResult"></param>
        private static void WriteDRow(CheckResult checkResult)
        {
            // The row is only queued here; DRowWriter's background thread hands it to
            // LogicProcessor on its next 250 ms cycle.
            var row = GetDRow(checkResult);
            DRowWriter.Instance.Add(row);
        }

        /// <summary>
        ///     Retrieve common columns added in CheckWindows and CheckLinux
        /// </summary>
        /// <param name="computerName">Computer name where check was made</param>
        /// <returns>DRow onject</returns>
        public static DRow GetCommonDRow(string computerName)
        {
            // Starts a row for the events table and fills the columns every check row shares. The
            // event id is fixed at -1, and date and time both take local DateTime.Now, unlike the
            // UTC times kept in CheckResult.
            var row = DLibAPI.MainDBaseGetRow(DRowWriter.MONITORING_TABLE_NAME);

            row.SetValue("monitored machine", computerName);
            row.SetValue("log format", "monitoring"); // always the same, should not be localized
            row.SetValue("event id", -1);
            row.SetValue("date", DateTime.Now);
            row.SetValue("time", DateTime.Now);

            return row;
        }

        /// <summary>
        ///     Retrieve <see cref="DRow" /> object from <see cref="CheckResult" />
        /// </summary>
        /// <param name="checkResult"><see cref="CheckResult" /> object</param>
        /// <returns><see cref="DRow" /> object</returns>
        private static DRow GetDRow(CheckResult checkResult)
        {
            var row = GetCommonDRow(checkResult.ComputerName);

            // must override all fields
            var allProperties = checkResult.DetachedClone;
            var id = allProperties.Id;
            row.SetValue("check id", id.ToString());
            row.SetValue("check name", allProperties.GeneralPropeties.Name);
            var description = allProperties.GeneralPropeties.Description ?? string.Empty;
            row.SetValue("check description", description);

            // set severity
            var severity = (int)allProperties.ActionEvents.FailedSeverity;
            // Severity comes from ActionEvents, SuccessSeverity for a passed check and
            // FailedSeverity otherwise, and is stored as its integer value.
            if (checkResult.Succeeded)
                severity = (int)allProperties.ActionEvents.SuccessSeverity;
            row.SetValue("severity", severity);

            // find description from attribute CTAttribute
            var checkType = Ex.FindDescription<CTAttribute>(allProperties.CustomPropertiesObject);
            row.SetValue("check type", checkType);
            // Status and error flags are bytes, so WriteColumn stores them through ByteConverter's
            // byte overload, while the text columns use WriteColumn's string fallback. A null
            // EndMessage leaves the check message column unwritten.
            var checkStatus = checkResult.Succeeded ? (byte)1 : (byte)0;
            WriteColumn(row, "check status", checkStatus);
            WriteColumn(row, "check message", checkResult.EndMessage);

            // set os family
            var osFamilyName = "windows";
            // The os family defaults to windows and becomes linux only when the custom properties
            // type carries LinuxAttribute.
            var linux = Ex.FindFirstAttribute<LinuxAttribute>(allProperties.CustomPropertiesObject.GetType());
            if (linux != null)
                osFamilyName = "linux";
            row.SetValue("os family", osFamilyName);

            // A custom properties object of any other type leaves the check properties column as
            // an empty string.
            var checkPropeties = checkResult.DetachedClone.CustomPropertiesObject as CustomCheckPropeties;
            var properties = string.Empty;
            if (checkPropeties != null)
                properties = checkPropeties.DumpProperties();

            WriteColumn(row, "check properties", properties);
            var errorOcurred = checkResult.ErrorOcurred ? (byte)1 : (byte)0;
            WriteColumn(row, "check error occurred", errorOcurred);

            // Browse columns collected on the CheckResult are written last, after every fixed
            // column, through WriteColumn with null values skipped.
            checkResult.UpdateDRow(row);
            return row;
        }

        /// <summary>
        ///     Its write values to the <paramref name="row" />
        /// </summary>
        /// <param name="row">The row where to write the value.</param>
        /// <param name="columnName">The column name.</param>
        /// <param name="val">The value.</param>
        /// <exception cref="NullReferenceException">
        ///     <para>
        ///         <paramref name="row"></paramref>  is <c>null</c>.
        ///     </para>
        /// </exception>
        public static void WriteColumn(DRow row, string columnName, object val)
        {
            NSMLog.LogInfo($"CheckResultHelper.WriteColumn: {columnName}: {val}");

            try
            {
                // A null value writes nothing and leaves the column as it was.
                if (val == null)
                {
                    NSMLog.LogInfo("WriteColumn: exit value is null");
                    return;
                }

                // Only byte, double, long, short, DateTime, uint, ulong and ushort get a typed
                // ByteConverter encoding. Anything else, including int, bool and string, drops to
                // the string conversion at the end, so an int 5 is stored as ToByteArray("5").
                if (val is byte)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((byte)val));
                    return;
                }

                if (val is double)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((double)val));
                    return;
                }

                if (val is long)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((long)val));
                    return;
                }

                if (val is short)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((short)val));
                    return;
                }

                if (val is DateTime)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((DateTime)val));
                    return;
                }

                if (val is uint)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((uint)val));
                    return;
                }

                if (val is ulong)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((ulong)val));
                    return;
                }

                if (val is ushort)
                {
                    row.SetValue(columnName, ByteConverter.ToByteArray((ushort)val));
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failed typed conversion is logged and then falls through to the string
                // conversion below instead of returning.
                NSMLog.LogError("WriteColumn(DRow row ... " + ex);
            }

            row.SetValue(columnName, ByteConverter.ToByteArray(val.ToString()));
        }

        #endregion
        /// <summary>
        /// Per-computer, per-check run history kept in __lastRunList; GetLastRun returns the stored
        /// instance itself, which UpdateLastRun later modifies in place.
        /// </summary>
        [DataContract]
        private class LastRunClass
        {
            public LastRunClass()
            {
                LastRunDate = DateTime.MinValue;
                LastGenerateDate = DateTime.MinValue;
                // Both dates start at DateTime.MinValue, which the RunEvery rules read as never
                // generated, and Succeeded starts true.
                Succeeded = true;
            }

            [DataMember]
            public Guid AllPropertiesId { get; set; }

            [DataMember]
            public DateTime LastRunDate { get; set; }

            [DataMember]
            public DateTime LastGenerateDate { get; set; }

            [DataMember]
            public bool Succeeded { get; set; }

            [DataMember]
            public string ComputerName { get; set; }

            /// <summary>
            /// Without DataMember, Nr is not part of the data contract, so a DataContractSerializer
            /// copy would leave it at 0.
            /// </summary>
            public Int64 Nr { get; set; }
        }


        /// <summary>
        ///     Searches for the <see cref="LastRunClass" /> in the dictionary by the
        ///     key <paramref name="computerName" />:<paramref name="id" />
        ///     using the syncronisation object.
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="computerName">Computer name or Computer Name associated with check</param>
        /// <returns>The found object or null if not found</returns>
        private static LastRunClass GetLastRun(Guid id, string computerName)
        {
            LastRunClass result = null;
            // Every lookup and update of __lastRunList takes the same CHECK_LAST_RUN SafeMutex,
            // pairing WaitOne inside the try with Release in finally.
            var mutex = new MiscUtils.Sync.SafeMutex(MutexNames.CHECK_LAST_RUN);
            try
            {
                // Keys join the computer name and the check id as name:id, so one check on two
                // computers keeps two histories; Publish passes an empty string when the computer
                // name is null.
                var key = $"{computerName}:{id}";
                mutex.WaitOne();
                // set last run if it was not found in the dictionary
                if (!__lastRunList.ContainsKey(key))
                {
                    // A missing key gets a new stored record, so the lookup below always finds one
                    // and the method does not return null.
                    result = new LastRunClass
                    {
                        AllPropertiesId = id,
                        ComputerName = computerName
                    };
                    __lastRunList[key] = result;
                }

                // select result 
                result = __lastRunList[key];
            }
            finally
            {
                mutex.Release();
            }
            return result;
        }


        /// <summary>
        ///     Update last run in the sync dictionary
        /// </summary>
        /// <param name="allPropertiesId">Id</param>
        /// <param name="computerName">The computer Name</param>
        /// <param name="succeeded">True for success check</param>
        /// <param name="generateAudit">True if NSM should generate audit event</param>
        private static void UpdateLastRun(Guid allPropertiesId, string computerName, bool succeeded,
            bool generateAudit)
        {
            NSMLog.LogInfo("Update Last Run");
            var mutex = new MiscUtils.Sync.SafeMutex(MutexNames.CHECK_LAST_RUN);
            try
            {
                mutex.WaitOne();
                var key = $"{computerName}:{allPropertiesId}";
                
                // set last run if it was not found in the dictionary
                if (!__lastRunList.ContainsKey(key))
                {
                    // These are the same defaults as GetLastRun's creation, so a key first seen
                    // here behaves like one created there.
                    __lastRunList[key] = new LastRunClass
                    {
                        AllPropertiesId = allPropertiesId,
                        LastGenerateDate = DateTime.MinValue,
                        ComputerName = computerName
                    };
                }
                var lr = __lastRunList[key];
                // Under the mutex this sets the run date, sets the generate date only when the
                // caller generated, stores the latest outcome for the recovery rule, and then
                // increments the run counter used by RunMultipleNumbers.
                lr.LastRunDate = DateTime.UtcNow;
                // set last generate if generate
                if (generateAudit)
                    lr.LastGenerateDate = DateTime.UtcNow;
                // save last succeded value
                lr.Succeeded = succeeded;
                lr.Nr = lr.Nr + 1;
            }
            finally
            {
                mutex.Release();
            }
        }
    }
}
