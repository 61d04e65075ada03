/*
 * What the WMI checks of WMI.ProcessPrinterGroupAndCommandChecks.cs collect while WMI enumerates the
 * objects of a class: each handler looks for the process, printer or group the check names and keeps
 * the values it needs.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        /// <summary>
        /// The process named processName (Win32_Process.Name, e.g. explorer.exe): its first instance.
        /// </summary>
        class ProcessCheckState
        {
            public string processName;
            public bool running;
            public uint processID;
            public uint currentThreadCount;
            public uint currentHandleCount;

            public void enumerateProcess(Win32_Process_MOW mow, ref bool @continue)
            {
                if (string.Compare(mow.Name, processName, StringComparison.InvariantCultureIgnoreCase) != 0)
                    return;
                running = true;
                processID = mow.ProcessId;
                currentThreadCount = mow.ThreadCount;
                currentHandleCount = mow.HandleCount;
                @continue = false;
            }
        }

        /// <summary>
        /// Two readings (nr 1 and 2) of the raw performance counters of the process found before.
        /// </summary>
        class ProcessPerfCheckState
        {
            public int nr;
            public ProcessCheckState process;
            public double percentProcessorTime1;
            public double percentUserTime1;
            public double percentPrivilegedTime1;
            public double nano1;
            public long virtualBytes1;
            public long workingSet1;
            public double percentProcessorTime2;
            public double percentUserTime2;
            public double percentPrivilegedTime2;
            public double nano2;
            public long virtualBytes2;
            public long workingSet2;

            public void enumerateColumns(Win32_PerfRawData_PerfProc_Process_MOW mow, ref bool @continue)
            {
                if (mow.IDProcess != process.processID)
                    return;
                if (nr == 1)
                {
                    percentProcessorTime1 = mow.PercentProcessorTime;
                    percentUserTime1 = mow.PercentUserTime;
                    percentPrivilegedTime1 = mow.PercentPrivilegedTime;
                    nano1 = mow.Timestamp_Sys100NS;
                    virtualBytes1 = (long)mow.VirtualBytes;
                    workingSet1 = (long)mow.WorkingSet;
                }
                else
                {
                    percentProcessorTime2 = mow.PercentProcessorTime;
                    percentUserTime2 = mow.PercentUserTime;
                    percentPrivilegedTime2 = mow.PercentPrivilegedTime;
                    nano2 = mow.Timestamp_Sys100NS;
                    virtualBytes2 = (long)mow.VirtualBytes;
                    workingSet2 = (long)mow.WorkingSet;
                }
                @continue = false;
            }
        }

        /// <summary>
        /// The printer named printerName and its states; detectedPrinters lists every printer seen.
        /// </summary>
        class PrinterCheckState
        {
            public string printerName;
            public bool found;
            public string detectedPrinters;
            public ushort printerStatus;
            public uint printerState;
            public ushort currentPrinterStatus;
            public ushort detectedErrorState;

            public void enumerateProps(Win32_Printer_MOW mow, ref bool @continue)
            {
                if (!string.IsNullOrEmpty(detectedPrinters))
                    detectedPrinters += ", ";
                detectedPrinters += mow.Name;
                if (found || string.Compare(mow.Name, printerName, StringComparison.InvariantCultureIgnoreCase) != 0)
                    return;
                found = true;
                printerStatus = mow.PrinterStatus;
                printerState = mow.PrinterState;
                currentPrinterStatus = mow.PrinterStatus;
                detectedErrorState = mow.DetectedErrorState;
            }
        }

        /// <summary>
        /// The members (currentList) of groupName in domainName, read from Win32_GroupUser.
        /// </summary>
        class GroupMembershipCheckState
        {
            public WMI owner;
            public string domainName;
            public string groupName;
            public bool domainFound;
            public bool groupFound;
            public Dictionary<string, object> currentList;

            public void enumerateGroupUsers(Win32_GroupUser_MOW mow, ref bool @continue)
            {
                string domain, group, user, domainFromUser;
                owner.GetGroupAndUser(Convert.ToString(mow.GroupComponent), Convert.ToString(mow.PartComponent),
                    out domain, out group, out user, out domainFromUser);
                if (string.Compare(domain, domainName, StringComparison.InvariantCultureIgnoreCase) != 0)
                    return;
                domainFound = true;
                if (string.Compare(group, groupName, StringComparison.InvariantCultureIgnoreCase) != 0)
                    return;
                groupFound = true;
                currentList[user] = null;
            }
        }

        public partial class Win32_EncryptableVolume_MOW
        {
            /// <summary>
            /// The encryption method of the volume (Win32_EncryptableVolume.GetEncryptionMethod).
            /// </summary>
            public string getEncryptionAlgorithmText()
            {
                try
                {
                    using (var volume = new ManagementObject(ManagementObjectInfo))
                    {
                        var outParameters = volume.InvokeMethod("GetEncryptionMethod", null, null);
                        switch (Convert.ToUInt32(outParameters["EncryptionMethod"]))
                        {
                            case 0: return Ex.Translate("none");
                            case 1: return "AES 128 with diffuser";
                            case 2: return "AES 256 with diffuser";
                            case 3: return "AES 128";
                            case 4: return "AES 256";
                            case 5: return Ex.Translate("hardware encryption");
                            case 6: return "XTS-AES 128";
                            case 7: return "XTS-AES 256";
                        }
                    }
                }
                catch (Exception ex)
                {
                    NSMLog.LogException(ex);
                }
                return Ex.Translate("unknown");
            }
        }
    }
}
