/*
 * Wraps one WMI result row, either Win32_NetworkAdapterConfiguration or RSOP_IPSECPolicySetting,
 * as an object with typed read-only properties. Each constructor takes a comma-separated list of
 * property names (null or "*" means all) and a System.Management ManagementObject. It records the
 * object's ToString text and copies each selected column into a string-to-object map keyed by the
 * column constant. The wrapper keeps no reference to the ManagementObject afterwards. Every getter
 * looks its column up in that map and casts or unboxes it, so a getter only makes sense for a
 * column selected at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using landetro.NSM.Interfaces;
namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        public partial class Win32_NetworkAdapterConfiguration_MOW : IWMI_MOW
        {
            /// <summary>
            /// Passing this as the fields argument hits the case-insensitive "*" test in the
            /// constructor, which leaves fieldsArr empty so every column is copied. It is a static
            /// field, not a const, so any code can reassign it at run time.
            /// </summary>
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// Holds null and sits beside WMI_TABLE and FIELDS_ALL; the constructor never reads it.
            /// </summary>
            public static string NO_WHERE = null;
            /// <summary>
            /// WMI class name whose instances this wrapper is built from; like the two fields above
            /// it is a mutable static.
            /// </summary>
            public static string WMI_TABLE = "Win32_NetworkAdapterConfiguration";

            /// <summary>
            /// Backing map from column name to the boxed value read from WMI; it starts null and
            /// the constructor fills it through values, not directly.
            /// </summary>
            Dictionary<string, object> _values = null;

            /// <summary>
            /// ToString text of the ManagementObject, captured once in the constructor; it is the
            /// only trace of the source object the wrapper keeps besides the copied column values.
            /// </summary>
            string _managementObjectInfo = null;

            /// <summary>
            /// Precondition: managementObject must be non-null. fields selects which columns are
            /// copied; an empty fieldsArr after parsing means all columns.
            /// </summary>
            public Win32_NetworkAdapterConfiguration_MOW(string fields, ManagementObject managementObject)
            {
                // A null managementObject throws NullReferenceException here, before the field
                // list is even parsed.
                _managementObjectInfo = managementObject.ToString();
                // The empty array is the "copy everything" marker tested by each column check
                // below, so it must stay empty for the null and "*" cases.
                string[] fieldsArr = new string[] { };
                // Only a null list or exactly "*" in any case means all columns. " * " with spaces
                // fails this test and ends up as the one-name list {"*"}, and an empty string
                // becomes {""}; neither is treated as all columns.
                if (fields != null && string.Compare(fields, "*", true) != 0)
                {
                    // Collects trimmed names in their original order; order has no effect on which
                    // columns are copied.
                    List<string> fieldsList = new List<string>();
                    // Splits on commas only, so "IPAddress , MTU" gives two entries; consecutive
                    // commas leave empty names in the list.
                    foreach (string field in fields.Split(','))
                    {
                        // Trimming removes spaces around each name so "Caption, MACAddress" yields
                        // "MACAddress" rather than " MACAddress".
                        fieldsList.Add(field.Trim());
                    }
                    // String.Split always returns at least one element, so whenever this branch
                    // runs fieldsArr is non-empty and the column checks switch from all to
                    // selected.
                    fieldsArr = fieldsList.ToArray();
                }

                // Example: fields = "Caption, MACAddress" gives fieldsArr
                // {"Caption","MACAddress"}; this test is then true only if ArpUseEtherSNAP_COL
                // equals one of those strings exactly. When a column is read, the ManagementObject
                // indexer must find that property on the object; System.Management throws a
                // ManagementException for a property the object does not carry.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.ArpUseEtherSNAP_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.ArpUseEtherSNAP_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.ArpUseEtherSNAP_COL];
                // Enumerable.Contains uses the default string comparer, so matching is
                // case-sensitive: "caption" in the list does not select Caption_COL, although the
                // "*" test above ignores case.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.Caption_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.Caption_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.Caption_COL];
                // Each column is tested once, so a name repeated in the list still causes only one
                // read and one stored entry.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DatabasePath_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DatabasePath_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DatabasePath_COL];
                // A listed name that equals no column constant is skipped silently; nothing
                // reports it.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DeadGWDetectEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DeadGWDetectEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DeadGWDetectEnabled_COL];
                // Values are stored exactly as the indexer returns them, boxed and unconverted;
                // the conversion happens later in each typed getter.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DefaultIPGateway_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DefaultIPGateway_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DefaultIPGateway_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DefaultTOS_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DefaultTOS_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DefaultTOS_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DefaultTTL_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DefaultTTL_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DefaultTTL_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.Description_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.Description_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.Description_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DHCPEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DHCPEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DHCPEnabled_COL];
                // Stored as returned by WMI; the getter below hands it back as a String without
                // parsing it into a date.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseExpires_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseExpires_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseExpires_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseObtained_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseObtained_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseObtained_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DHCPServer_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DHCPServer_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DHCPServer_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DNSDomain_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DNSDomain_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DNSDomain_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DNSDomainSuffixSearchOrder_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DNSDomainSuffixSearchOrder_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DNSDomainSuffixSearchOrder_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DNSEnabledForWINSResolution_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DNSEnabledForWINSResolution_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DNSEnabledForWINSResolution_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DNSHostName_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DNSHostName_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DNSHostName_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DNSServerSearchOrder_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DNSServerSearchOrder_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DNSServerSearchOrder_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.DomainDNSRegistrationEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.DomainDNSRegistrationEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.DomainDNSRegistrationEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.ForwardBufferMemory_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.ForwardBufferMemory_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.ForwardBufferMemory_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.FullDNSRegistrationEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.FullDNSRegistrationEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.FullDNSRegistrationEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.GatewayCostMetric_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.GatewayCostMetric_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.GatewayCostMetric_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IGMPLevel_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IGMPLevel_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IGMPLevel_COL];
                // Index is stored boxed; its getter unboxes to a non-nullable UInt32, so a stored
                // null there throws when read.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.Index_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.Index_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.Index_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.InterfaceIndex_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.InterfaceIndex_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.InterfaceIndex_COL];
                // The array object returned by the indexer is stored as is; its getter casts
                // without copying.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPAddress_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPAddress_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPAddress_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPConnectionMetric_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPConnectionMetric_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPConnectionMetric_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPFilterSecurityEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPFilterSecurityEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPFilterSecurityEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPPortSecurityEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPPortSecurityEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPPortSecurityEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPSecPermitIPProtocols_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitIPProtocols_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitIPProtocols_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPSecPermitTCPPorts_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitTCPPorts_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitTCPPorts_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPSecPermitUDPPorts_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitUDPPorts_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitUDPPorts_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPSubnet_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPSubnet_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPSubnet_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPUseZeroBroadcast_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPUseZeroBroadcast_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPUseZeroBroadcast_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPXAddress_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPXAddress_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPXAddress_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPXEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPXEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPXEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPXFrameType_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPXFrameType_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPXFrameType_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPXMediaType_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPXMediaType_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPXMediaType_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPXNetworkNumber_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPXNetworkNumber_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPXNetworkNumber_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.IPXVirtualNetNumber_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.IPXVirtualNetNumber_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.IPXVirtualNetNumber_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.KeepAliveInterval_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.KeepAliveInterval_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.KeepAliveInterval_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.KeepAliveTime_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.KeepAliveTime_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.KeepAliveTime_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.MACAddress_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.MACAddress_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.MACAddress_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.MTU_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.MTU_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.MTU_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.NumForwardPackets_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.NumForwardPackets_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.NumForwardPackets_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.PMTUBHDetectEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.PMTUBHDetectEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.PMTUBHDetectEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.PMTUDiscoveryEnabled_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.PMTUDiscoveryEnabled_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.PMTUDiscoveryEnabled_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.ServiceName_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.ServiceName_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.ServiceName_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.SettingID_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.SettingID_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.SettingID_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.TcpipNetbiosOptions_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.TcpipNetbiosOptions_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.TcpipNetbiosOptions_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.TcpMaxConnectRetransmissions_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.TcpMaxConnectRetransmissions_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.TcpMaxConnectRetransmissions_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.TcpMaxDataRetransmissions_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.TcpMaxDataRetransmissions_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.TcpMaxDataRetransmissions_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.TcpNumConnections_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.TcpNumConnections_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.TcpNumConnections_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.TcpUseRFC1122UrgentPointer_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.TcpUseRFC1122UrgentPointer_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.TcpUseRFC1122UrgentPointer_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.TcpWindowSize_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.TcpWindowSize_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.TcpWindowSize_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.WINSEnableLMHostsLookup_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.WINSEnableLMHostsLookup_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.WINSEnableLMHostsLookup_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.WINSHostLookupFile_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.WINSHostLookupFile_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.WINSHostLookupFile_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.WINSPrimaryServer_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.WINSPrimaryServer_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.WINSPrimaryServer_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.WINSScopeID_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.WINSScopeID_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.WINSScopeID_COL];
                // After this last check the map holds exactly the selected columns, and the
                // constructor returns without keeping managementObject.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(Win32_NetworkAdapterConfiguration_MOW.WINSSecondaryServer_COL))
                    values[Win32_NetworkAdapterConfiguration_MOW.WINSSecondaryServer_COL] = managementObject[Win32_NetworkAdapterConfiguration_MOW.WINSSecondaryServer_COL];
            }

            #region PROPERTY


            /// <summary>
            /// Read with as Boolean? and ?? false, so a stored null, or an object that is not a
            /// Boolean, reads as false instead of throwing; callers cannot tell false from an unset
            /// value.
            /// </summary>
            public Boolean ArpUseEtherSNAP
            {
                get
                {
                    return values[Win32_NetworkAdapterConfiguration_MOW.ArpUseEtherSNAP_COL] as Boolean? ?? false;
                }
            }


            /// <summary>
            /// The String cast returns null for a stored null and throws InvalidCastException if
            /// the stored object is not a string.
            /// </summary>
            public String Caption
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.Caption_COL];
                }
            }


            /// <summary>
            /// Reference cast: null passes through as null; no trimming or path normalisation is
            /// done.
            /// </summary>
            public String DatabasePath
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.DatabasePath_COL];
                }
            }


            /// <summary>
            /// Unboxing to Boolean? turns a stored null into null and a boxed Boolean into its
            /// value; any other boxed type throws InvalidCastException.
            /// </summary>
            public Boolean? DeadGWDetectEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.DeadGWDetectEnabled_COL];
                }
            }


            /// <summary>
            /// The cast to String[] does not copy, so every read returns the same array object held
            /// under this key and changes to its elements are seen by later reads.
            /// </summary>
            public String[] DefaultIPGateway
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.DefaultIPGateway_COL];
                }
            }


            /// <summary>
            /// Unboxing to byte? succeeds only when the stored object is null or a boxed Byte; a
            /// boxed Int32 or UInt16 would throw InvalidCastException rather than convert.
            /// </summary>
            public byte? DefaultTOS
            {
                get
                {
                    return (byte?)values[Win32_NetworkAdapterConfiguration_MOW.DefaultTOS_COL];
                }
            }


            /// <summary>
            /// Same rule as DefaultTOS: the stored object must be null or exactly a boxed Byte.
            /// </summary>
            public byte? DefaultTTL
            {
                get
                {
                    return (byte?)values[Win32_NetworkAdapterConfiguration_MOW.DefaultTTL_COL];
                }
            }


            /// <summary>
            /// Returns the stored string or null; no fallback to Caption is attempted.
            /// </summary>
            public String Description
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.Description_COL];
                }
            }


            /// <summary>
            /// Non-nullable unbox: a stored null throws NullReferenceException and a non-Boolean
            /// throws InvalidCastException, unlike the Boolean? getters which return null.
            /// </summary>
            public Boolean DHCPEnabled
            {
                get
                {
                    return (Boolean)values[Win32_NetworkAdapterConfiguration_MOW.DHCPEnabled_COL];
                }
            }


            /// <summary>
            /// Returns the raw string WMI supplied; turning it into a DateTime, for example with
            /// ManagementDateTimeConverter.ToDateTime, is left to the caller.
            /// </summary>
            public String DHCPLeaseExpires
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseExpires_COL];
                }
            }


            /// <summary>
            /// Same raw string form as DHCPLeaseExpires; no conversion happens here.
            /// </summary>
            public String DHCPLeaseObtained
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.DHCPLeaseObtained_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String DHCPServer
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.DHCPServer_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String DNSDomain
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.DNSDomain_COL];
                }
            }


            /// <summary>
            /// Like the other array getters, returns the stored array itself, so element order is
            /// whatever WMI returned.
            /// </summary>
            public String[] DNSDomainSuffixSearchOrder
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.DNSDomainSuffixSearchOrder_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? DNSEnabledForWINSResolution
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.DNSEnabledForWINSResolution_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String DNSHostName
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.DNSHostName_COL];
                }
            }


            /// <summary>
            /// The stored array itself is returned; a null stored value gives null, not an empty
            /// array.
            /// </summary>
            public String[] DNSServerSearchOrder
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.DNSServerSearchOrder_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out; any non-Boolean stored object throws
            /// InvalidCastException.
            /// </summary>
            public Boolean? DomainDNSRegistrationEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.DomainDNSRegistrationEnabled_COL];
                }
            }


            /// <summary>
            /// Unboxing to UInt32? needs the stored object to be null or exactly a boxed UInt32; a
            /// boxed Int32 of the same number still throws InvalidCastException.
            /// </summary>
            public UInt32? ForwardBufferMemory
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.ForwardBufferMemory_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? FullDNSRegistrationEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.FullDNSRegistrationEnabled_COL];
                }
            }


            /// <summary>
            /// The cast to UInt16[] requires the stored array to be a ushort array; an array of any
            /// other element type throws InvalidCastException.
            /// </summary>
            public UInt16[] GatewayCostMetric
            {
                get
                {
                    return (UInt16[])values[Win32_NetworkAdapterConfiguration_MOW.GatewayCostMetric_COL];
                }
            }


            /// <summary>
            /// Same exact-Byte unboxing rule as DefaultTOS.
            /// </summary>
            public byte? IGMPLevel
            {
                get
                {
                    return (byte?)values[Win32_NetworkAdapterConfiguration_MOW.IGMPLevel_COL];
                }
            }


            /// <summary>
            /// Non-nullable unbox: a stored null throws NullReferenceException, and the stored
            /// object must be a boxed UInt32.
            /// </summary>
            public UInt32 Index
            {
                get
                {
                    return (UInt32)values[Win32_NetworkAdapterConfiguration_MOW.Index_COL];
                }
            }


            /// <summary>
            /// Same non-nullable UInt32 rule as Index: null or another boxed integer type throws.
            /// </summary>
            public UInt32 InterfaceIndex
            {
                get
                {
                    return (UInt32)values[Win32_NetworkAdapterConfiguration_MOW.InterfaceIndex_COL];
                }
            }


            /// <summary>
            /// Returns the stored string array without copying; null stays null.
            /// </summary>
            public String[] IPAddress
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.IPAddress_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox with the same exact-type rule as ForwardBufferMemory.
            /// </summary>
            public UInt32? IPConnectionMetric
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.IPConnectionMetric_COL];
                }
            }


            /// <summary>
            /// Non-nullable like DHCPEnabled: a stored null throws NullReferenceException instead
            /// of reading as false.
            /// </summary>
            public Boolean IPEnabled
            {
                get
                {
                    return (Boolean)values[Win32_NetworkAdapterConfiguration_MOW.IPEnabled_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? IPFilterSecurityEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.IPFilterSecurityEnabled_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? IPPortSecurityEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.IPPortSecurityEnabled_COL];
                }
            }


            /// <summary>
            /// Returns the stored string array itself; the cast does not copy it.
            /// </summary>
            public String[] IPSecPermitIPProtocols
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitIPProtocols_COL];
                }
            }


            /// <summary>
            /// Returns the stored string array itself; the cast does not copy it.
            /// </summary>
            public String[] IPSecPermitTCPPorts
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitTCPPorts_COL];
                }
            }


            /// <summary>
            /// Returns the stored string array itself; the cast does not copy it.
            /// </summary>
            public String[] IPSecPermitUDPPorts
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.IPSecPermitUDPPorts_COL];
                }
            }


            /// <summary>
            /// Returns the stored string array itself, in the order WMI supplied it.
            /// </summary>
            public String[] IPSubnet
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.IPSubnet_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? IPUseZeroBroadcast
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.IPUseZeroBroadcast_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String IPXAddress
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.IPXAddress_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? IPXEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.IPXEnabled_COL];
                }
            }


            /// <summary>
            /// The cast to UInt32[] requires a uint array; elements are returned as stored, with no
            /// copy.
            /// </summary>
            public UInt32[] IPXFrameType
            {
                get
                {
                    return (UInt32[])values[Win32_NetworkAdapterConfiguration_MOW.IPXFrameType_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; a stored object of another integer type throws
            /// InvalidCastException.
            /// </summary>
            public UInt32? IPXMediaType
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.IPXMediaType_COL];
                }
            }


            /// <summary>
            /// Returns the stored string array itself.
            /// </summary>
            public String[] IPXNetworkNumber
            {
                get
                {
                    return (String[])values[Win32_NetworkAdapterConfiguration_MOW.IPXNetworkNumber_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String IPXVirtualNetNumber
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.IPXVirtualNetNumber_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? KeepAliveInterval
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.KeepAliveInterval_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? KeepAliveTime
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.KeepAliveTime_COL];
                }
            }


            /// <summary>
            /// Returns the string exactly as stored; no reformatting of separators is done.
            /// </summary>
            public String MACAddress
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.MACAddress_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? MTU
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.MTU_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? NumForwardPackets
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.NumForwardPackets_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? PMTUBHDetectEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.PMTUBHDetectEnabled_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? PMTUDiscoveryEnabled
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.PMTUDiscoveryEnabled_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String ServiceName
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.ServiceName_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String SettingID
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.SettingID_COL];
                }
            }


            /// <summary>
            /// Returns the raw number; no mapping to named options is done here.
            /// </summary>
            public UInt32? TcpipNetbiosOptions
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.TcpipNetbiosOptions_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? TcpMaxConnectRetransmissions
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.TcpMaxConnectRetransmissions_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? TcpMaxDataRetransmissions
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.TcpMaxDataRetransmissions_COL];
                }
            }


            /// <summary>
            /// Nullable UInt32 unbox; null stays null.
            /// </summary>
            public UInt32? TcpNumConnections
            {
                get
                {
                    return (UInt32?)values[Win32_NetworkAdapterConfiguration_MOW.TcpNumConnections_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? TcpUseRFC1122UrgentPointer
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.TcpUseRFC1122UrgentPointer_COL];
                }
            }


            /// <summary>
            /// Unboxing to UInt16? requires a boxed UInt16; a boxed UInt32 with the same number
            /// throws InvalidCastException.
            /// </summary>
            public UInt16? TcpWindowSize
            {
                get
                {
                    return (UInt16?)values[Win32_NetworkAdapterConfiguration_MOW.TcpWindowSize_COL];
                }
            }


            /// <summary>
            /// Nullable unbox: null in, null out.
            /// </summary>
            public Boolean? WINSEnableLMHostsLookup
            {
                get
                {
                    return (Boolean?)values[Win32_NetworkAdapterConfiguration_MOW.WINSEnableLMHostsLookup_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String WINSHostLookupFile
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.WINSHostLookupFile_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String WINSPrimaryServer
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.WINSPrimaryServer_COL];
                }
            }


            /// <summary>
            /// Plain reference cast; null passes through.
            /// </summary>
            public String WINSScopeID
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.WINSScopeID_COL];
                }
            }


            /// <summary>
            /// Last getter of the class; like the other String getters it returns null for a stored
            /// null.
            /// </summary>
            public String WINSSecondaryServer
            {
                get
                {
                    return (String)values[Win32_NetworkAdapterConfiguration_MOW.WINSSecondaryServer_COL];
                }
            }


            #endregion
        }


        /// <summary>
        /// Wraps one RSOP_IPSECPolicySetting result with the same select-then-copy constructor as
        /// the adapter wrapper. Here the map is created lazily on first use, and every getter fails
        /// for a column that was not selected.
        /// </summary>
        public class RSOP_IPSECPolicySetting_MOW : IWMI_MOW
        {
            #region COLUMN
            /// <summary>
            /// Each constant is both the ManagementObject property name read in the constructor and
            /// the map key the getters use, and it is the exact, case-sensitive name a caller must
            /// put in the fields list. As consts, their values are compiled into any code that
            /// references them.
            /// </summary>
            public const string precedence_COL = "precedence";
            public const string className_COL = "className";
            public const string description_COL = "description";
            public const string name_COL = "name";
            public const string ipsecName_COL = "ipsecName";
            public const string ipsecID_COL = "ipsecID";
            public const string ipsecDataType_COL = "ipsecDataType";
            public const string ipsecISAKMPReference_COL = "ipsecISAKMPReference";
            public const string whenChanged_COL = "whenChanged";
            public const string ipsecNegotiationPolicyReference_COL = "ipsecNegotiationPolicyReference";
            public const string ipsecNegotiationPolicyType_COL = "ipsecNegotiationPolicyType";
            public const string ipsecNegotiationPolicyAction_COL = "ipsecNegotiationPolicyAction";
            public const string ipsecFilterReference_COL = "ipsecFilterReference";
            #endregion
            /// <summary>
            /// Passing this as fields makes the constructor copy all thirteen columns; it is a
            /// mutable static, not a const.
            /// </summary>
            public static string FIELDS_ALL = "*";
            /// <summary>
            /// Holds null; the constructor does not consult it.
            /// </summary>
            public static string NO_WHERE = null;
            /// <summary>
            /// WMI class name these wrappers are built from.
            /// </summary>
            public static string WMI_TABLE = "RSOP_IPSECPolicySetting";

            /// <summary>
            /// Lazily creates the map on first access, so the constructor's first store allocates
            /// it and it is never null afterwards. If no column was selected, for example with
            /// fields = "", the constructor never touches it; a later getter then creates an empty
            /// map and its lookup throws KeyNotFoundException.
            /// </summary>
            Dictionary<string, object> values
            {
                get
                {
                    if (_values == null)
                    {
                        _values = new Dictionary<string, object>();
                    }
                    return _values;
                }
            }

            /// <summary>
            /// Returns the ToString text captured in the constructor; it does not change after
            /// construction.
            /// </summary>
            public string ManagementObjectInfo
            {
                get { return _managementObjectInfo; }
            }
            /// <summary>
            /// Backing field for values; null until the first access of that property.
            /// </summary>
            Dictionary<string, object> _values = null;

            /// <summary>
            /// Set once in the constructor from managementObject.ToString().
            /// </summary>
            string _managementObjectInfo = null;

            /// <summary>
            /// Same parsing rules as the adapter wrapper's constructor: null or "*" in any case
            /// copies all columns, otherwise only exact, case-sensitive matches are copied.
            /// </summary>
            public RSOP_IPSECPolicySetting_MOW(string fields, ManagementObject managementObject)
            {
                // A null managementObject throws NullReferenceException here, before any column is
                // read.
                _managementObjectInfo = managementObject.ToString();
                // Empty means all columns; it stays empty only for a null or "*" list.
                string[] fieldsArr = new string[] { };
                // " * " with spaces or an empty string fails this test and becomes a one-name list
                // that matches no column constant.
                if (fields != null && string.Compare(fields, "*", true) != 0)
                {
                    List<string> fieldsList = new List<string>();
                    // Split on commas; empty entries from doubled commas stay in the list and
                    // match nothing.
                    foreach (string field in fields.Split(','))
                    {
                        fieldsList.Add(field.Trim());
                    }
                    // Split always yields at least one element, so from here fieldsArr is
                    // non-empty.
                    fieldsArr = fieldsList.ToArray();
                }

                // Example: fields = "precedence,name" gives fieldsArr {"precedence","name"}; only
                // this check and the name_COL check pass, so the map ends with two entries and
                // every other getter throws KeyNotFoundException.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.precedence_COL))
                    values[RSOP_IPSECPolicySetting_MOW.precedence_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.precedence_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.className_COL))
                    values[RSOP_IPSECPolicySetting_MOW.className_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.className_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.description_COL))
                    values[RSOP_IPSECPolicySetting_MOW.description_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.description_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.name_COL))
                    values[RSOP_IPSECPolicySetting_MOW.name_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.name_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecName_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecName_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecName_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecID_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecID_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecID_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecDataType_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecDataType_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecDataType_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecISAKMPReference_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecISAKMPReference_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecISAKMPReference_COL];
                // Stored boxed exactly as WMI returns it; the whenChanged getter later unboxes it
                // as UInt32.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.whenChanged_COL))
                    values[RSOP_IPSECPolicySetting_MOW.whenChanged_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.whenChanged_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyReference_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyReference_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyReference_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyType_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyType_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyType_COL];
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyAction_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyAction_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyAction_COL];
                // After this last check the map holds exactly the selected columns, and
                // managementObject is no longer referenced.
                if (fieldsArr.Length == 0 || fieldsArr.Contains(RSOP_IPSECPolicySetting_MOW.ipsecFilterReference_COL))
                    values[RSOP_IPSECPolicySetting_MOW.ipsecFilterReference_COL] = managementObject[RSOP_IPSECPolicySetting_MOW.ipsecFilterReference_COL];
            }

            #region PROPERTY


            /// <summary>
            /// Dictionary lookup throws KeyNotFoundException if precedence was not selected; the
            /// non-nullable unbox throws NullReferenceException for a stored null and
            /// InvalidCastException unless the object is a boxed UInt32.
            /// </summary>
            public UInt32 precedence
            {
                get
                {
                    return (UInt32)values[RSOP_IPSECPolicySetting_MOW.precedence_COL];
                }
            }


            /// <summary>
            /// Throws KeyNotFoundException if the column was not selected; a stored null comes back
            /// as null.
            /// </summary>
            public String className
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.className_COL];
                }
            }


            /// <summary>
            /// Throws KeyNotFoundException if the column was not selected; a stored null comes back
            /// as null.
            /// </summary>
            public String description
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.description_COL];
                }
            }


            /// <summary>
            /// Throws KeyNotFoundException if the column was not selected; a stored null comes back
            /// as null.
            /// </summary>
            public String name
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.name_COL];
                }
            }


            /// <summary>
            /// Throws KeyNotFoundException if the column was not selected; a stored null comes back
            /// as null.
            /// </summary>
            public String ipsecName
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.ipsecName_COL];
                }
            }


            /// <summary>
            /// Throws KeyNotFoundException if the column was not selected; a stored null comes back
            /// as null.
            /// </summary>
            public String ipsecID
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.ipsecID_COL];
                }
            }


            /// <summary>
            /// Non-nullable UInt32 unbox with the same rules as precedence: missing key, null, or
            /// another boxed type all throw.
            /// </summary>
            public UInt32 ipsecDataType
            {
                get
                {
                    return (UInt32)values[RSOP_IPSECPolicySetting_MOW.ipsecDataType_COL];
                }
            }


            /// <summary>
            /// Returns the stored reference string or null; it is not resolved to another object
            /// here.
            /// </summary>
            public String ipsecISAKMPReference
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.ipsecISAKMPReference_COL];
                }
            }


            /// <summary>
            /// Unboxing succeeds only when the stored object is exactly a boxed UInt32; any other
            /// boxed numeric type throws InvalidCastException, and a stored null throws
            /// NullReferenceException.
            /// </summary>
            public UInt32 whenChanged
            {
                get
                {
                    return (UInt32)values[RSOP_IPSECPolicySetting_MOW.whenChanged_COL];
                }
            }


            /// <summary>
            /// string and String are the same type, so this getter behaves like the String ones:
            /// missing key throws, null passes through.
            /// </summary>
            public string ipsecNegotiationPolicyReference
            {
                get
                {
                    return (string)values[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyReference_COL];
                }
            }


            /// <summary>
            /// Returns the stored string as is; a missing key throws KeyNotFoundException.
            /// </summary>
            public string ipsecNegotiationPolicyType
            {
                get
                {
                    return (string)values[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyType_COL];
                }
            }


            /// <summary>
            /// Returns the stored string as is; a missing key throws KeyNotFoundException.
            /// </summary>
            public string ipsecNegotiationPolicyAction
            {
                get
                {
                    return (string)values[RSOP_IPSECPolicySetting_MOW.ipsecNegotiationPolicyAction_COL];
                }
            }


            /// <summary>
            /// Last getter of the class; returns the stored string or null, and throws
            /// KeyNotFoundException if the column was not selected.
            /// </summary>
            public String ipsecFilterReference
            {
                get
                {
                    return (String)values[RSOP_IPSECPolicySetting_MOW.ipsecFilterReference_COL];
                }
            }


            #endregion
        }


    }


}
