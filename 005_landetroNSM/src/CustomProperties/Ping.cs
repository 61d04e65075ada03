/*
 * Defines the settings of an ICMP ping check and the check that runs it. Ping_CustomProperties
 * keeps four values through GetProperty/SetProperty, with defaults and minimums given by
 * attributes. Its validation adds one cross-field rule: Receive_Count may not exceed SendCount.
 * Ping_AllProperties ties these settings to Ping_Check through CheckType. Ping_Check hands each
 * run to MISC.Instance.Ping together with the run arguments and the result object.
 */
using System;
using landetro.NSM.Checks;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using System.Runtime.Serialization;
using System.ComponentModel;
using landetro.NSM.Engine;


namespace landetro.NSM.CustomProperties
{
    [CheckCategory(CheckCategories.NetworkInternet)]
    [CT("ICMP ping")]
    [Serializable, DataContract, CD("Check availability of the target computer(s)"), CH(@"The ICMP Ping function checks the availability of a remote host by sending ICMP Echo commands and waiting for the response"), TPC("Custom properties")]
    public class Ping_CustomProperties : CustomCheckPropeties
    {
        [DataMember, DefaultValue(icmp_PingTypes.PingResponse)] 
        public icmp_PingTypes PingType { get { return GetProperty( () =>PingType); } set { SetProperty(() =>PingType, value); } }
        [DataMember, DefaultValue(5), MinimIntValue(1)]
        public int SendCount { get { return GetProperty(() => SendCount); } set { SetProperty(() => SendCount, value); } }
        [DataMember, DefaultValue(4), MinimIntValue(1)]
        public int Receive_Count { get { return GetProperty(() => Receive_Count); } set { SetProperty(() => Receive_Count, value); } }
        [DataMember, DefaultValue(3000), MinimIntValue(100)]
        public int TimeOutInMs { get { return GetProperty(() => TimeOutInMs); } set { SetProperty(() => TimeOutInMs, value); } }

        protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            // Only Receive_Count gets the extra rule, and it compares the stored Receive_Count and
            // SendCount rather than propertyValue. For example, with SendCount 5, Receive_Count 6
            // returns the message and 4 passes on.
            if (String.CompareOrdinal(propertyName, Ex.N(() => Receive_Count)) == 0)
            {
                if (Receive_Count > SendCount)
                {
                    // Returning the message here skips the base validation for this call.
                    return String.Format(Ex.Translate("Must be less or equal than 'send count'"));
                }
            }
            // Other properties, and a Receive_Count within range, fall through to the base checks.
            return base.ValidateProperty(propertyName, propertyValue, ref @continue);
        }

    }

    [Serializable, DataContract, CheckType(typeof(Ping_Check))]
    public class Ping_AllProperties : CheckAllProperties<Ping_CustomProperties> { }

    [Serializable]
    public class Ping_Check : Check<Ping_AllProperties>
    {
        public Ping_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId) { }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            // The whole run is delegated; this class only fixes which settings type the check
            // uses.
            MISC.Instance.Ping(args, result);
        }
    }
}
