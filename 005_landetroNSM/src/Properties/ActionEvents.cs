/*
 * Holds the settings that decide when and how action events are raised. They cover the trigger
 * type, the repeat mode with its minute or message count, the severities for failure and success,
 * an audit event after recovery, and inheritance from the parent. Each value is kept through
 * GetProperty/SetProperty, with defaults taken from DefaultValue attributes. Validation ignores
 * the minute or message count while RunEvery does not select that mode. The default for
 * InheritFromParent depends on the parent folder.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using landetro.NSM.Checks;
using landetro.NSM.Engine;
using System.ComponentModel;
using landetro.NSM.Attributes;
using System.Linq.Expressions;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Properties
{
    [Serializable]
    [DataContract, TPC("Action events"), CD("Action events")]
    [CT("Action events")]
    public class ActionEvents : CheckPropeties
    {
        [DataMember, DefaultValue(GenerateTriggerTypes.FailsOrSucceeds)] 
        public GenerateTriggerTypes GenerateTriggerType
        {
            get
            {
                return this.GetProperty(() => GenerateTriggerType);
            }
            set
            {
                this.SetProperty(() => GenerateTriggerType, value);
            }
        }

        [DataMember, DefaultValue(ActionEventsRunEvery.Continuous)]
        public ActionEventsRunEvery RunEvery
        {
            get
            {
                return GetProperty(() => RunEvery);
            }
            set
            {
                SetProperty(() => RunEvery, value);
            }
        }
        
        /// <summary>
        /// Validated only when RunEvery is RunMultipleTimes; in any other mode validation skips it.
        /// </summary>
        [DataMember, DefaultValue(5), MinimIntValue(1)]
        public int RunEveryMinutes
        {
            get
            {
                return GetProperty(() => RunEveryMinutes);
            }
            set
            {
                SetProperty(() => RunEveryMinutes, value);
            }
        }

        /// <summary>
        /// Validated only when RunEvery is RunMultipleNumbers; in any other mode validation skips
        /// it.
        /// </summary>
        [DataMember, DefaultValue(5), MinimIntValue(1)]
        public int RunEveryMessages
        {
            get
            {
                return GetProperty(() => RunEveryMessages);
            }
            set
            {
                SetProperty(() => RunEveryMessages, value);
            }
        }

        [DataMember, DefaultValue(false)]
        public bool GenerateAuditEventAfterRecoverState
        {
            get
            {
                return GetProperty(() => GenerateAuditEventAfterRecoverState);
            }
            set
            {
                SetProperty(() => GenerateAuditEventAfterRecoverState, value);
            }
        }

        [DataMember, DefaultValue(Severity.Critical)]
        public Severity FailedSeverity
        {
            get
            {
                return GetProperty(() => FailedSeverity);
            }
            set
            {
                SetProperty(() => FailedSeverity, value);
            }
        }

        [DataMember, DefaultValue(Severity.Informational)]
        public Severity SuccessSeverity
        {
            get
            {
                return GetProperty(() => SuccessSeverity);
            }
            set
            {
                SetProperty(() => SuccessSeverity, value);
            }
        }

        /// <summary>
        /// Inherit from parent
        /// </summary>
        [DataMember, DefaultValue(true)]
        public bool InheritFromParent
        {
            get
            {
                return GetProperty(() => InheritFromParent);
            }
            set
            {
                SetProperty(() => InheritFromParent, value);
            }
        }



        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            if (Ex.OR(propertyName, () => RunEveryMinutes))
            {
                if (RunEvery != ActionEventsRunEvery.RunMultipleTimes)
                {
                    // Returning null without calling the base skips its checks, so an unused
                    // minute count raises no error. For example, RunEvery Continuous with
                    // RunEveryMinutes 0 passes. @continue is set to false for the caller.
                    @continue = false;
                    return null;
                }
            }
            if (Ex.OR(propertyName, () => RunEveryMessages))
            {
                if (RunEvery != ActionEventsRunEvery.RunMultipleNumbers)
                {
                    // Same pattern as for the minutes: an unused message count is neither checked
                    // nor reported.
                    @continue = false; 
                    return null;
                }
            }
            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }


        protected override object GetDefaultValue(object instance, string propertyName, out bool hasDefaultValue)
        {
            // InheritFromParent has its own default rule, chosen by the parent of this object, not
            // of instance.
            if (Ex.OR(propertyName, () => InheritFromParent))
            {
                hasDefaultValue = false;
                // A parent that is not a FolderAllProperties is handled like having no parent.
                var folder = (this as IChild).Parent as FolderAllProperties;
                if (folder == null)
                {
                    // With no folder parent, hasDefaultValue stays false alongside the returned
                    // false.
                    return false;
                }
                else
                if (folder.IsRootFolder)
                {
                    // With a root folder parent, the default is false, and DefaultValue(true) is
                    // not used on this path.
                    hasDefaultValue = true;
                    return false;
                }
            }
            // A non-root folder parent, and every other property, go to the base implementation.
            return base.GetDefaultValue(instance, propertyName, out hasDefaultValue);

        }

    }
}
