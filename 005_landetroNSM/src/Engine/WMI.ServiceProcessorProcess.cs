using landetro.NSM.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Security.Permissions;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {

        public partial class Win32_Service_MOW : IWMI_MOW
        {

            public static string FIELDS_ONE_MIN = "Name, DisplayName, State, Started";
            public static string FIELDS_ALL = "*";
            public static string NO_WHERE = null;

            public static string WMI_TABLE = "Win32_Service";
        }
        /// <summary>
        /// WMI instance encapsulation
        /// see http://msdn.microsoft.com/en-us/library/aa394373%28v=vs.85%29.aspx 
        /// </summary>
        public class Win32_Processor_MOW : IWMI_MOW
        {
            #region WMI_COLs
            public const String Architecture_COL = "Architecture";
            public const String Availability_COL = "Availability";
            public const String Caption_COL = "Caption";
            public const String ConfigManagerErrorCode_COL = "ConfigManagerErrorCode";
            public const String ConfigManagerUserConfig_COL = "ConfigManagerUserConfig";
            public const String CpuStatus_COL = "CpuStatus";
            public const String CreationClassName_COL = "CreationClassName";
            public const String CurrentClockSpeed_COL = "CurrentClockSpeed";
            public const String CurrentVoltage_COL = "CurrentVoltage";
            public const String DataWidth_COL = "DataWidth";
            public const String Description_COL = "Description";
            public const String DeviceID_COL = "DeviceID";
            public const String ErrorCleared_COL = "ErrorCleared";
            public const String ErrorDescription_COL = "ErrorDescription";
            public const String ExtClock_COL = "ExtClock";
            public const String Family_COL = "Family";
            public const String InstallDate_COL = "InstallDate";
            public const String L2CacheSize_COL = "L2CacheSize";
            public const String L2CacheSpeed_COL = "L2CacheSpeed";
            public const String L3CacheSize_COL = "L3CacheSize";
            public const String L3CacheSpeed_COL = "L3CacheSpeed";
            public const String LastErrorCode_COL = "LastErrorCode";
            public const String Level_COL = "Level";
            public const String LoadPercentage_COL = "LoadPercentage";
            public const String Manufacturer_COL = "Manufacturer";
            public const String MaxClockSpeed_COL = "MaxClockSpeed";
            public const String Name_COL = "Name";
            public const String NumberOfCores_COL = "NumberOfCores";
            public const String NumberOfLogicalProcessors_COL = "NumberOfLogicalProcessors";
            public const String OtherFamilyDescription_COL = "OtherFamilyDescription";
            public const String PNPDeviceID_COL = "PNPDeviceID";
            public const String PowerManagementCapabilities_COL = "PowerManagementCapabilities";
            public const String PowerManagementSupported_COL = "PowerManagementSupported";
            public const String ProcessorId_COL = "ProcessorId";
            public const String ProcessorType_COL = "ProcessorType";
            public const String Revision_COL = "Revision";
            public const String Role_COL = "Role";
            public const String SocketDesignation_COL = "SocketDesignation";
            public const String Status_COL = "Status";
            public const String StatusInfo_COL = "StatusInfo";
            public const String Stepping_COL = "Stepping";
            public const String SystemCreationClassName_COL = "SystemCreationClassName";
            public const String SystemName_COL = "SystemName";
            public const String UniqueId_COL = "UniqueId";
            public const String UpgradeMethod_COL = "UpgradeMethod";
            public const String Version_COL = "Version";
            public const String VoltageCaps_COL = "VoltageCaps";
            #endregion
            #region variables
            private Dictionary<string, object> _values = null;
            private  string _managementObjectInfo = null;
            private Dictionary<string, object> values
            {
                get
                {
                    if (_values == null)
                        _values = new Dictionary<string, object>();
                    return _values;
                }
            }

            #endregion
            #region public properties

            public string ManagementObjectInfo { get { return _managementObjectInfo; } }
            #endregion
            /// <param name="fields">enumeration of column names to parse to concrete props, if null or * fill all cols</param>
            /// <param name="managementObject">An instance of a WMI table</param>
            /// <exception cref="ManagementException"></exception> if an error occurs while accessing the WMI repository.
            public Win32_Processor_MOW(string fields, ManagementObject managementObject)
            {
                this._managementObjectInfo = managementObject.ToString();
                string[] columns = new string[] { };
                if (fields != null && string.Compare(fields, FIELDS_ALL, true) != 0)
                {
                    List<string> l = new List<string>();
                    foreach (var f in fields.Split(','))
                    {
                        l.Add(f.Trim());
                    }
                    columns = l.ToArray();
                }

                if (columns.Length == 0 || columns.Contains(Architecture_COL))
                {
                    values[Architecture_COL] = managementObject[Architecture_COL];
                }
                if (columns.Length == 0 || columns.Contains(Availability_COL))
                {
                    values[Availability_COL] = managementObject[Availability_COL];
                }
                if (columns.Length == 0 || columns.Contains(Caption_COL))
                {
                    values[Caption_COL] = managementObject[Caption_COL];
                }
                if (columns.Length == 0 || columns.Contains(ConfigManagerErrorCode_COL))
                {
                    values[ConfigManagerErrorCode_COL] = managementObject[ConfigManagerErrorCode_COL];
                }
                if (columns.Length == 0 || columns.Contains(ConfigManagerUserConfig_COL))
                {
                    values[ConfigManagerUserConfig_COL] = managementObject[ConfigManagerUserConfig_COL];
                }
                if (columns.Length == 0 || columns.Contains(CpuStatus_COL))
                {
                    values[CpuStatus_COL] = managementObject[CpuStatus_COL];
                }
                if (columns.Length == 0 || columns.Contains(CreationClassName_COL))
                {
                    values[CreationClassName_COL] = managementObject[CreationClassName_COL];
                }
                if (columns.Length == 0 || columns.Contains(CurrentClockSpeed_COL))
                {
                    values[CurrentClockSpeed_COL] = managementObject[CurrentClockSpeed_COL];
                }
                if (columns.Length == 0 || columns.Contains(CurrentVoltage_COL))
                {
                    values[CurrentVoltage_COL] = managementObject[CurrentVoltage_COL];
                }
                if (columns.Length == 0 || columns.Contains(DataWidth_COL))
                {
                    values[DataWidth_COL] = managementObject[DataWidth_COL];
                }
                if (columns.Length == 0 || columns.Contains(Description_COL))
                {
                    values[Description_COL] = managementObject[Description_COL];
                }
                if (columns.Length == 0 || columns.Contains(DeviceID_COL))
                {
                    values[DeviceID_COL] = managementObject[DeviceID_COL];
                }
                if (columns.Length == 0 || columns.Contains(ErrorCleared_COL))
                {
                    values[ErrorCleared_COL] = managementObject[ErrorCleared_COL];
                }
                if (columns.Length == 0 || columns.Contains(ErrorDescription_COL))
                {
                    values[ErrorDescription_COL] = managementObject[ErrorDescription_COL];
                }
                if (columns.Length == 0 || columns.Contains(ExtClock_COL))
                {
                    values[ExtClock_COL] = managementObject[ExtClock_COL];
                }
                if (columns.Length == 0 || columns.Contains(Family_COL))
                {
                    values[Family_COL] = managementObject[Family_COL];
                }
                if (columns.Length == 0 || columns.Contains(InstallDate_COL))
                {
                    values[InstallDate_COL] = managementObject[InstallDate_COL];
                }
                if (columns.Length == 0 || columns.Contains(L2CacheSize_COL))
                {
                    values[L2CacheSize_COL] = managementObject[L2CacheSize_COL];
                }
                if (columns.Length == 0 || columns.Contains(L2CacheSpeed_COL))
                {
                    values[L2CacheSpeed_COL] = managementObject[L2CacheSpeed_COL];
                }
                if (columns.Length == 0 || columns.Contains(L3CacheSize_COL))
                {
                    values[L3CacheSize_COL] = managementObject[L3CacheSize_COL];
                }
                if (columns.Length == 0 || columns.Contains(L3CacheSpeed_COL))
                {
                    values[L3CacheSpeed_COL] = managementObject[L3CacheSpeed_COL];
                }
                if (columns.Length == 0 || columns.Contains(LastErrorCode_COL))
                {
                    values[LastErrorCode_COL] = managementObject[LastErrorCode_COL];
                }
                if (columns.Length == 0 || columns.Contains(Level_COL))
                {
                    values[Level_COL] = managementObject[Level_COL];
                }
                if (columns.Length == 0 || columns.Contains(LoadPercentage_COL))
                {
                    values[LoadPercentage_COL] = managementObject[LoadPercentage_COL];
                }
                if (columns.Length == 0 || columns.Contains(Manufacturer_COL))
                {
                    values[Manufacturer_COL] = managementObject[Manufacturer_COL];
                }
                if (columns.Length == 0 || columns.Contains(MaxClockSpeed_COL))
                {
                    values[MaxClockSpeed_COL] = managementObject[MaxClockSpeed_COL];
                }
                if (columns.Length == 0 || columns.Contains(Name_COL))
                {
                    values[Name_COL] = managementObject[Name_COL];
                }
                if (columns.Length == 0 || columns.Contains(NumberOfCores_COL))
                {
                    values[NumberOfCores_COL] = managementObject[NumberOfCores_COL];
                }
                if (columns.Length == 0 || columns.Contains(NumberOfLogicalProcessors_COL))
                {
                    values[NumberOfLogicalProcessors_COL] = managementObject[NumberOfLogicalProcessors_COL];
                }
                if (columns.Length == 0 || columns.Contains(OtherFamilyDescription_COL))
                {
                    values[OtherFamilyDescription_COL] = managementObject[OtherFamilyDescription_COL];
                }
                if (columns.Length == 0 || columns.Contains(PNPDeviceID_COL))
                {
                    values[PNPDeviceID_COL] = managementObject[PNPDeviceID_COL];
                }
                if (columns.Length == 0 || columns.Contains(PowerManagementCapabilities_COL))
                {
                    values[PowerManagementCapabilities_COL] = managementObject[PowerManagementCapabilities_COL];
                }
                if (columns.Length == 0 || columns.Contains(PowerManagementSupported_COL))
                {
                    values[PowerManagementSupported_COL] = managementObject[PowerManagementSupported_COL];
                }
                if (columns.Length == 0 || columns.Contains(ProcessorId_COL))
                {
                    values[ProcessorId_COL] = managementObject[ProcessorId_COL];
                }
                if (columns.Length == 0 || columns.Contains(ProcessorType_COL))
                {
                    values[ProcessorType_COL] = managementObject[ProcessorType_COL];
                }
                if (columns.Length == 0 || columns.Contains(Revision_COL))
                {
                    values[Revision_COL] = managementObject[Revision_COL];
                }
                if (columns.Length == 0 || columns.Contains(Role_COL))
                {
                    values[Role_COL] = managementObject[Role_COL];
                }
                if (columns.Length == 0 || columns.Contains(SocketDesignation_COL))
                {
                    values[SocketDesignation_COL] = managementObject[SocketDesignation_COL];
                }
                if (columns.Length == 0 || columns.Contains(Status_COL))
                {
                    values[Status_COL] = managementObject[Status_COL];
                }
                if (columns.Length == 0 || columns.Contains(StatusInfo_COL))
                {
                    values[StatusInfo_COL] = managementObject[StatusInfo_COL];
                }
                if (columns.Length == 0 || columns.Contains(Stepping_COL))
                {
                    values[Stepping_COL] = managementObject[Stepping_COL];
                }
                if (columns.Length == 0 || columns.Contains(SystemCreationClassName_COL))
                {
                    values[SystemCreationClassName_COL] = managementObject[SystemCreationClassName_COL];
                }
                if (columns.Length == 0 || columns.Contains(SystemName_COL))
                {
                    values[SystemName_COL] = managementObject[SystemName_COL];
                }
                if (columns.Length == 0 || columns.Contains(UniqueId_COL))
                {
                    values[UniqueId_COL] = managementObject[UniqueId_COL];
                }
                if (columns.Length == 0 || columns.Contains(UpgradeMethod_COL))
                {
                    values[UpgradeMethod_COL] = managementObject[UpgradeMethod_COL];
                }
                if (columns.Length == 0 || columns.Contains(Version_COL))
                {
                    values[Version_COL] = managementObject[Version_COL];
                }
                if (columns.Length == 0 || columns.Contains(VoltageCaps_COL))
                {
                    values[VoltageCaps_COL] = managementObject[VoltageCaps_COL];
                }
            }

            #region access to cols
            /// <summary>
            /// Architecture of the processor: 
            /// 0 = x86 
            /// 1 = MIPS 
            /// 2 = Alpha 
            /// 3 = PowerPC 
            /// 6 = Itanium-based systems 
            /// 9 = x64
            /// </summary>
            public UInt16 Architecture
            {
                get
                {
                    return (UInt16)values[Architecture_COL];
                }
            }
            /// <summary>
            /// The availability and status of the device. This property specifies whether the device is available, disabled, being serviced, has encountered an error, or some other status.
            /// 
            /// 1 = Other 
            /// 2 = Unknown 
            /// 3 = Running / Full Power 
            /// 4 = Warning 
            /// 5 = In Test 
            /// 6 = Not Applicable 
            /// 7 = Power Off 
            /// 8 = Off Line 
            /// 9 = Off Duty 
            /// 10 = Degraded 
            /// 11 = Not Installed 
            /// 12 = Install Error 
            /// 13 = Power Save - Unknown. The device is known to be in a power save mode, but its exact status is unknown. 
            /// 14 = Power Save - Low Power Mode. The device is in a power save state but still functioning, and may exhibit degraded performance. 
            /// 15 = Power Save - Standby. The device is not functioning, but could be brought to full power quickly. 
            /// 16 = Power Cycle 
            /// 17 = Power Save - Warning. The device is in a warning state, though also in a power save mode.
            /// </summary>
            public UInt16 Availability
            {
                get
                {
                    return (UInt16)values[Availability_COL];
                }
            }
            /// <summary>
            /// Short description of the object—a one-line string. 
            /// </summary>
            public String Caption
            {
                get
                {
                    return (String)values[Caption_COL];
                }
            }
            /// <summary>
            /// Windows Device Manager error code. 
            /// </summary>
            public UInt32? ConfigManagerErrorCode
            {
                get
                {
                    return (UInt32?)values[ConfigManagerErrorCode_COL];
                }
            }
            /// <summary>
            /// If TRUE, the device is using a user-defined configuration.
            /// </summary>
            public Boolean ConfigManagerUserConfig
            {
                get
                {
                    return (Boolean)values[ConfigManagerUserConfig_COL];
                }
            }
            /// <summary>
            /// Indicates the busy status of the processor. 
            /// 0 = UNKNOWN
            /// 1 = CPU Enabled 
            /// 2 = CPU Disabled by User via BIOS Setup 
            /// 3 = CPU Disabled By BIOS (POST Error) 
            /// 4 = CPU is Idle 
            /// 7 = Other 
            /// </summary>
            public UInt16 CpuStatus
            {
                get
                {
                    return (UInt16)values[CpuStatus_COL];
                }
            }
            /// <summary>
            /// Name of the first concrete subclass of CIM_ManagedSystemElement in the inheritance chain.
            /// </summary>
            public String CreationClassName
            {
                get
                {
                    return (String)values[CreationClassName_COL];
                }
            }
            /// <summary>
            /// Current speed, in MHz, of the processor. If the processor speed can vary, this property can be set to the current speed and the MaxClockSpeed property used to identify the maximum speed. If the processor speed cannot vary, this property is set to the fixed speed. 
            /// </summary>
            public UInt32 CurrentClockSpeed
            {
                get
                {
                    return (UInt32)values[CurrentClockSpeed_COL];
                }
            }
            /// <summary>
            /// Current voltage of the processor measured in 10ths of a Volt.
            /// </summary>
            public UInt16 CurrentVoltage
            {
                get
                {
                    return (UInt16)values[CurrentVoltage_COL];
                }
            }
            /// <summary>
            /// Data width, in bits, of the processor. A 32-bit processor has a data width of 32 bits.
            /// </summary>
            public UInt16 DataWidth
            {
                get
                {
                    return (UInt16)values[DataWidth_COL];
                }
            }
            /// <summary>
            /// Description of the object.
            /// </summary>
            public String Description
            {
                get
                {
                    return (String)values[Description_COL];
                }
            }
            /// <summary>
            /// Opaque string that uniquely identifies the Config Mgr power management entity. It may be that this field is not needed and DeviceID is the only key. 
            /// </summary>
            public String DeviceID
            {
                get
                {
                    return (String)values[DeviceID_COL];
                }
            }
            /// <summary>
            /// If TRUE, the error reported in the LastErrorCode property is now cleared.
            /// </summary>
            public Boolean? ErrorCleared
            {
                get
                {
                    return (Boolean?)values[ErrorCleared_COL];
                }
            }
            /// <summary>
            /// More information about the error recorded in LastErrorCode, and information about any corrective actions that may be taken.
            /// </summary>
            public String ErrorDescription
            {
                get
                {
                    return (String)values[ErrorDescription_COL];
                }
            }
            /// <summary>
            /// Speed of the external clock, in MHz, of the processor. If the external clock speed is unknown, this property is set to 0
            /// </summary>
            public UInt32 ExtClock
            {
                get
                {
                    return (UInt32)values[ExtClock_COL];
                }
            }
            /// <summary>
            /// Processor family type.
            /// </summary>
            public UInt16 Family
            {
                get
                {
                    return (UInt16)values[Family_COL];
                }
            }
            /// <summary>
            /// Date and time the object was installed.
            /// </summary>
            public DateTime InstallDate
            {
                get
                {
                    return ManagementDateTimeConverter.ToDateTime((String)values[InstallDate_COL]);
                }
            }
            /// <summary>
            /// Size, in kilobytes, of the secondary cache memory of the processor.
            /// </summary>
            public UInt32 L2CacheSize
            {
                get
                {
                    return (UInt32)values[L2CacheSize_COL];
                }
            }
            /// <summary>
            /// Speed of the secondary cache memory, in MHz, of the processor.
            /// </summary>
            public UInt32 L2CacheSpeed
            {
                get
                {
                    return (UInt32)values[L2CacheSpeed_COL];
                }
            }
            /// <summary>
            /// Size, in kilobytes, of the tertiary cache memory.
            /// </summary>
            public UInt32 L3CacheSize
            {
                get
                {
                    return (UInt32)values[L3CacheSize_COL];
                }
            }
            /// <summary>
            /// Speed, in MHz, of the tertiary cache memory.
            /// </summary>
            public UInt32 L3CacheSpeed
            {
                get
                {
                    return (UInt32)values[L3CacheSpeed_COL];
                }
            }
            /// <summary>
            /// Windows Device Manager error code.
            /// </summary>
            public UInt32? LastErrorCode
            {
                get
                {
                    return (UInt32?)values[LastErrorCode_COL];
                }
            }
            /// <summary>
            /// Processor level; its meaning depends on the architecture of the processor.
            /// </summary>
            public UInt16 Level
            {
                get
                {
                    return (UInt16)values[Level_COL];
                }
            }
            /// <summary>
            /// Percentage of time that the processor is executing a non-idle thread. This property is platform-specific. 
            /// </summary>
            public UInt16 LoadPercentage
            {
                get
                {
                    return (UInt16)values[LoadPercentage_COL];
                }
            }
            /// <summary>
            /// Name of the processor manufacturer.
            /// </summary>
            public String Manufacturer
            {
                get
                {
                    return (String)values[Manufacturer_COL];
                }
            }
            /// <summary>
            /// Maximum speed, in MHz, of the processor.
            /// </summary>
            public UInt32 MaxClockSpeed
            {
                get
                {
                    return (UInt32)values[MaxClockSpeed_COL];
                }
            }
            /// <summary>
            /// Label by which the object is known. When subclassed, the property can be overridden to be a key property.
            /// </summary>
            public String Name
            {
                get
                {
                    return (String)values[Name_COL];
                }
            }
            /// <summary>
            /// Number of cores for the current instance of the processor. A core is considered to be a processing unit that square brackets composed of at least one processing engine and the L1 cache if it is not shared. Any subsequent levels of cache are not considered to be part of the core. 
            /// </summary>
            public UInt32 NumberOfCores
            {
                get
                {
                    return (UInt32)values[NumberOfCores_COL];
                }
            }
            /// <summary>
            /// Number of logical processors for the current instance of the processor. For processors capable of hyperthreading, this value includes only the processors with hyperthreading enabled. 
            /// </summary>
            public UInt32 NumberOfLogicalProcessors
            {
                get
                {
                    return (UInt32)values[NumberOfLogicalProcessors_COL];
                }
            }
            /// <summary>
            /// string describing the processor ifthe Family is "Other" square brackets " "Other" has been defined in the CIM_Processor as value 1, therefore Win32_Processor returns a value and this property is not used.
            /// </summary>
            public String OtherFamilyDescription
            {
                get
                {
                    return (String)values[OtherFamilyDescription_COL];
                }
            }
            /// <summary>
            /// Win32 Plug and Play device identifier of the logical device. 
            /// </summary>
            public String PNPDeviceID
            {
                get
                {
                    return (String)values[PNPDeviceID_COL];
                }
            }
            /// <summary>
            /// Array of the specific power-related capabilities of a Win32_Processor logical device.
            /// square bracketUnknown
            /// Enabled
            /// Power Saving Modes Entered Automatically
            /// Power State Settable
            /// Power Cycling Supported
            /// Timed Power-On Supported
            /// Array entries are: square bracket5 = Power Saving Modes Entered Automatically 6 = Power State Settable 7 = Power Cycling Supported 8 = Timed Power On Supported square bracketEnumeration allows support for only indicating PowerManagementCapabilities that represent the CIM_LogicalDevices power system capabilities as defined by the CIM and does permit a description of power capabilities capabilities specific to a particular logical device and the Windows System environment. square bracket
            /// </summary>
            public UInt16[] PowerManagementCapabilities
            {
                get
                {
                    return (UInt16[])values[PowerManagementCapabilities_COL];
                }
            }
            /// <summary>
            /// If TRUE, the device can be power-managed (can be put into suspend mode, and so on). The property does not indicate that power management features are currently enabled, only that the logical device is capable of power management. 
            /// </summary>
            public Boolean PowerManagementSupported
            {
                get
                {
                    return (Boolean)values[PowerManagementSupported_COL];
                }
            }
            /// <summary>
            /// Processor information that describes the processor features.
            /// </summary>
            public String ProcessorId
            {
                get
                {
                    return (String)values[ProcessorId_COL];
                }
            }
            /// <summary>
            /// Processor type.
            /// </summary>
            public UInt16 ProcessorType
            {
                get
                {
                    return (UInt16)values[ProcessorType_COL];
                }
            }
            /// <summary>
            /// Revision level of the processor in the processor family.
            /// If the Architecture property value is 2, square bracketAlpha, the high byte is the major revision number with a value from 0 to 255 and the low byte is the minor revision number with a value from 0 to 255. For Processor Family values of 1 square bracketOther or 2 square bracketUnknown, the value of the Revision property is null. For all other Architecture property values, the high byte of the Revision property value is the Model number, with a value from 0 to 255, and the low byte is the Stepping number, with a value from 0 to 255.
            /// </summary>
            public UInt16 Revision
            {
                get
                {
                    return (UInt16)values[Revision_COL];
                }
            }
            /// <summary>
            /// Role of the processor.
            /// </summary>
            public String Role
            {
                get
                {
                    return (String)values[Role_COL];
                }
            }
            /// <summary>
            /// Socket designation of the processor.
            /// </summary>
            public String SocketDesignation
            {
                get
                {
                    return (String)values[SocketDesignation_COL];
                }
            }
            /// <summary>
            /// String that indicates the current status of the object.
            /// </summary>
            public String Status
            {
                get
                {
                    return (String)values[Status_COL];
                }
            }
            /// <summary>
            /// State of the logical device.
            /// 1 = Other 
            /// 2 = Unknown 
            /// 3 = Enabled 
            /// 4 = Disabled 
            /// 5 = Not Applicable 
            /// 
            /// If this property does not apply to the logical device, the value 5 square bracketNot Applicable should be used. 
            /// </summary>
            public UInt16 StatusInfo
            {
                get
                {
                    return (UInt16)values[StatusInfo_COL];
                }
            }
            /// <summary>
            /// Revision level of the processor in the processor family.
            /// If the Architecture property value is 2, square bracketAlpha, the high byte is the major revision number with a value from 0 to 255 and the low byte is the minor revision number with a value from 0 to 255. For the Processor Family values of 1 square bracketOther or 2 square bracketUnknown, the value of the Revision property is null.
            /// </summary>
            public String Stepping
            {
                get
                {
                    return (String)values[Stepping_COL];
                }
            }
            /// <summary>
            /// Name of the scoping system creation class.
            /// </summary>
            public String SystemCreationClassName
            {
                get
                {
                    return (String)values[SystemCreationClassName_COL];
                }
            }
            /// <summary>
            /// Name of the scoping system.
            /// </summary>
            public String SystemName
            {
                get
                {
                    return (String)values[SystemName_COL];
                }
            }
            /// <summary>
            /// Opaque string that uniquely identifies the processor.
            /// </summary>
            public String UniqueId
            {
                get
                {
                    return (String)values[UniqueId_COL];
                }
            }
            /// <summary>
            /// Processor upgrade method.
            /// </summary>
            public UInt16 UpgradeMethod
            {
                get
                {
                    return (UInt16)values[UpgradeMethod_COL];
                }
            }
            /// <summary>
            /// Version of this product.
            /// </summary>
            public String Version
            {
                get
                {
                    return (String)values[Version_COL];
                }
            }
            /// <summary>
            /// Voltage capabilities of the processor.
            /// square bracket1 = 5 V 
            /// square bracket2 = 3.3 V 
            /// square bracket3 = 2.9 V 
            /// O = If none of the bits apply to the current setting, the capabilities of the current voltage setting can be calculated with the formula: (VoltageCaps &amp; 0x0F) / 10.
            /// </summary>
            public UInt32 VoltageCaps
            {
                get
                {
                    return (UInt32)values[VoltageCaps_COL];
                }
            }
            #endregion
            public static string FIELDS_ONE_MIN = "DeviceID ,LoadPercentage";
            public static string FIELDS_ALL = "*";
            public static string NO_WHERE = null;

            public static string WMI_TABLE = "Win32_Processor";
        }
        public partial class Win32_Process_MOW : IWMI_MOW 
        {
            #region var
            public const string Caption_COL = "Caption";
            public const string CommandLine_COL = "CommandLine";
            public const string CreationClassName_COL = "CreationClassName";
            public const string CreationDate_COL = "CreationDate";
            public const string CSCreationClassName_COL = "CSCreationClassName";
            public const string CSName_COL = "CSName";
            public const string Description_COL = "Description";
            public const string ExecutablePath_COL = "ExecutablePath";
            public const string ExecutionState_COL = "ExecutionState";
            public const string Handle_COL = "Handle";
            public const string HandleCount_COL = "HandleCount";
            public const string InstallDate_COL = "InstallDate";
            public const string KernelModeTime_COL = "KernelModeTime";
            public const string MaximumWorkingSetSize_COL = "MaximumWorkingSetSize";
            public const string MinimumWorkingSetSize_COL = "MinimumWorkingSetSize";
            public const string Name_COL = "Name";
            public const string OSCreationClassName_COL = "OSCreationClassName";
            public const string OSName_COL = "OSName";
            public const string OtherOperationCount_COL = "OtherOperationCount";
            public const string OtherTransferCount_COL = "OtherTransferCount";
            public const string PageFaults_COL = "PageFaults";
            public const string PageFileUsage_COL = "PageFileUsage";
            public const string ParentProcessId_COL = "ParentProcessId";
            public const string PeakPageFileUsage_COL = "PeakPageFileUsage";
            public const string PeakVirtualSize_COL = "PeakVirtualSize";
            public const string PeakWorkingSetSize_COL = "PeakWorkingSetSize";
            public const string Priority_COL = "Priority";
            public const string PrivatePageCount_COL = "PrivatePageCount";
            public const string ProcessId_COL = "ProcessId";
            public const string QuotaNonPagedPoolUsage_COL = "QuotaNonPagedPoolUsage";
            public const string QuotaPagedPoolUsage_COL = "QuotaPagedPoolUsage";
            public const string QuotaPeakNonPagedPoolUsage_COL = "QuotaPeakNonPagedPoolUsage";
            public const string QuotaPeakPagedPoolUsage_COL = "QuotaPeakPagedPoolUsage";
            public const string ReadOperationCount_COL = "ReadOperationCount";
            public const string ReadTransferCount_COL = "ReadTransferCount";
            public const string SessionId_COL = "SessionId";
            public const string Status_COL = "Status";
            public const string TerminationDate_COL = "TerminationDate";
            public const string ThreadCount_COL = "ThreadCount";
            public const string UserModeTime_COL = "UserModeTime";
            public const string VirtualSize_COL = "VirtualSize";
            public const string WindowsVersion_COL = "WindowsVersion";
            public const string WorkingSetSize_COL = "WorkingSetSize";
            public const string WriteOperationCount_COL = "WriteOperationCount";
            public const string WriteTransferCount_COL = "WriteTransferCount";
            #endregion
            private Dictionary<string, object> values
            {
                get
                {
                    if (_values == null)
                        _values = new Dictionary<string, object>();
                    return _values;
                }
            }

            #region access to cols

            public string ManagementObjectInfo { get { return _managementObjectInfo; } }

            #endregion
        }
    }
}
