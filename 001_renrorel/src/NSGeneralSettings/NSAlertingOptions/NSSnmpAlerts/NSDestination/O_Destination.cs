/*
 * Gives typed access to the SNMP alert destination: target IP, separate UDP and TCP ports,
 * per-transport send flags, protocol version, and the encryption flag with its password. All
 * properties share the object that _DObj resolves by path on each call. Getters store defaults for
 * absent keys, so the first read of a fresh object adds the key. Setters write any value straight
 * through with no range or format checks. The send flags are independent keys, and nothing here
 * keeps them or the ports consistent with each other.
 */
using System;

namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSDestination
{
    public static class O_Destination
    {
        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        const string OBJECT_ID = "General Settings.Alerting Options.SnmpAlerts.Destination";
        /// <summary>
        /// Kept as plain text that this class neither parses nor validates; defaults to an empty
        /// string.
        /// </summary>
        public static  System.String  IP
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("IP")))
                {
                    _DObj["IP"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["IP"];
            }
            set { _DObj["IP"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Int32  UDPPort
        {
            get
            {
                // UDP and TCP ports share the default 162 but are stored under separate keys, so
                // changing one leaves the other untouched.
                System.Int32 dfltVal = (Int32)162;
                if (!(_DObj.Vals.ContainsKey("UDPPort")))
                {
                    _DObj["UDPPort"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Int32)_DObj["UDPPort"];
            }
            set { _DObj["UDPPort"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Int32  TCPPort
        {
            get
            {
                System.Int32 dfltVal = (Int32)162;
                if (!(_DObj.Vals.ContainsKey("TCPPort")))
                {
                    _DObj["TCPPort"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Int32)_DObj["TCPPort"];
            }
            set { _DObj["TCPPort"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Boolean  SendTCP
        {
            get
            {
                // Both transport flags default to false, so on a fresh object both read as false.
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("SendTCP")))
                {
                    _DObj["SendTCP"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["SendTCP"];
            }
            set { _DObj["SendTCP"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Boolean  SendUDP
        {
            get
            {
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("SendUDP")))
                {
                    _DObj["SendUDP"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["SendUDP"];
            }
            set { _DObj["SendUDP"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Int32  SNMPVersion
        {
            get
            {
                // Default 2; the setter accepts any Int32.
                System.Int32 dfltVal = (Int32)2;
                if (!(_DObj.Vals.ContainsKey("SNMPVersion")))
                {
                    _DObj["SNMPVersion"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Int32)_DObj["SNMPVersion"];
            }
            set { _DObj["SNMPVersion"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Boolean  EncryptV3Messages
        {
            get
            {
                // Defaults to false; this flag and V3MessagesPassword are separate keys, and
                // neither getter consults SNMPVersion.
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("EncryptV3Messages")))
                {
                    _DObj["EncryptV3Messages"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["EncryptV3Messages"];
            }
            set { _DObj["EncryptV3Messages"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.String  V3MessagesPassword
        {
            get
            {
                // Empty-string default, stored on first read like the other keys.
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("V3MessagesPassword")))
                {
                    _DObj["V3MessagesPassword"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["V3MessagesPassword"];
            }
            set { _DObj["V3MessagesPassword"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

    };
}
