/*
 * Base class for monitoring checks. Run looks up the check's properties by PropertiesId and stops
 * quietly when they are missing or disabled. Otherwise it calls the subclass's CustomRun up to
 * FailAfter times, stopping at the first success. Each attempt gets a fresh CheckResult, so only
 * the last one is reported. A deep copy of the action events is taken before the attempts and
 * published with the final result on another thread. TestWithTestProperties runs the same loop
 * once and skips the copy and the publishing.
 */
using System;
using System.Globalization;
using landetro.NSM.Interfaces;
using landetro.NSM.Properties;
using static landetro.NSM.Utils;

namespace landetro.NSM.Checks
{
    public abstract class Check : ISyncronizable, IIdentifiable
    {
        /// <summary>
        /// The lock object is created on first use by SyncRoot. Because it is NonSerialized, a
        /// deserialized check starts with null and gets a new one.
        /// </summary>
        [NonSerialized] private object syncRoot;

        public Guid Id { get; protected set; }

        public Guid PropertiesId { get; protected set; }

        public Guid ComputerId { get; protected set; }

        protected abstract void CustomRun(ICheckRunArguments args, CheckResult result);

        protected Check(Guid propertiesId, Guid computerId)
        {
            Id = Guid.NewGuid();
            PropertiesId = propertiesId;
            ComputerId = computerId;
        }

        /// <summary>
        /// Returns null instead of throwing, so a check whose properties are gone is skipped with a
        /// warning; from only names the caller in that warning.
        /// </summary>
        private static AllProperties FindAllProperty(Guid propertiesId, string from)
        {
            var allProperties = PropertiesRoot.ServiceInstance.FindProperties(propertiesId);
            if (allProperties == null)
            {
                var error = string.Format(Ex.Translate("Check properties not found: {0} in {1} from {2}"),
                    propertiesId, typeof(Check), from);
                NSMLog.LogWarning(error);
                return null;
            }
            return allProperties;
        }

        public void Run()
        {
            NSMLog.LogInfo("Running check: {0}", GetType().ToString());
            var allProperties = FindAllProperty(PropertiesId, "Run");
            if (allProperties == null)
            {
                return;
            }

            if (!allProperties.GeneralPropeties.Enable)
            {
                return;
            }

            // FailAfter caps the number of attempts: a value of 0 or below becomes a single
            // attempt, and 3 allows up to three attempts, stopping at the first success.
            var failAfterX =
                Math.Max(1, allProperties.GeneralPropeties.FailAfter); // backward compatibility, at least one run
            Run(failAfterX, allProperties, ComputerId);
        }

        private void Run(int failAfter, AllProperties allProperties, Guid computerId, bool isTest = false)
        {
            ActionEvents previousActionProperty = null;
            if (!isTest)
            {
                //clone action event so we can compare both the old and the new values                
                var raActionProperty = PropertiesRoot.GetActionEvents(allProperties);
                if (raActionProperty == null)
                {
                    raActionProperty = allProperties.ActionEvents;
                }
                var raActionPropertySerialized = raActionProperty.BinSerialize();
                previousActionProperty = raActionPropertySerialized.BinDeserialize<ActionEvents>();
            }

            var allPropertiesForRunOnly = allProperties.GetDetachedClone();
            int runNumber = 0;
            CheckResult checkResult = null;
            // Trace with failAfter 3: attempts 1 and 2 fail, attempt 3 succeeds and the loop ends;
            // if the first attempt succeeds, only one runs.
            while (runNumber < failAfter && (checkResult == null || !checkResult.Succeeded))
            {
                NSMLog.LogInfo("(2) Running check: {0}, run nr {1}", GetType().ToString(), runNumber + 1);
                runNumber++;

                // The result carries the detached clone, while CustomRun reads the original
                // allProperties through args.
                checkResult = new CheckResult(allPropertiesForRunOnly, computerId, runNumber, isTest);
                checkResult.AddMessage(Ex.Translate("Run nr: ") + checkResult.RunNr.ToString(CultureInfo.InvariantCulture));
                var args = new CheckRunArguments
                {
                    ComputerId = computerId,
                    AllProperties = allProperties,
                };
                try
                {
                    CustomRun(args, checkResult);
                }
                catch (Exception ex)
                {
                    // An exception from CustomRun is logged and recorded on this attempt's result
                    // instead of escaping, so the loop can still retry.
                    NSMLog.LogException(ex);
                    checkResult.SetErrorOcurred(ex.Message);
                    checkResult.SetEndMessage(false, ex.Message);
                }
            }
            // checkResult is non-null here only because both callers pass a failAfter of at least
            // 1.
            var fMsg2 = string.Format(Ex.Translate("Error occurred: {0}"), checkResult.ErrorOcurred);
            checkResult.RaiseMessage(fMsg2);
            if (!isTest)
            {
                // BeginInvoke runs Publish on a thread-pool thread, so Run does not wait; the
                // array holds the result, the pre-run action events and false, in that order.
                Action<object[]> act = CheckResultHelper.Publish;
                var parameters = new object[] { checkResult, previousActionProperty, false };
                //Fire and forget! IMPORTANT!!
                act.BeginInvoke(parameters, null, null);                
            }
        }

        public void TestWithTestProperties(AllProperties allProperties)
        {
            // Runs a single attempt with an empty computer id, skips the lookup and the Enable
            // test, and publishes nothing.
            Run(1, allProperties, Guid.Empty, true);
        }

        public virtual object SyncRoot
        {
            get { return syncRoot ?? (syncRoot = new object()); }
        }
    }

    public abstract class Check<T> : Check where T : AllProperties
    {
        protected Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
        {
        }
    }
}
