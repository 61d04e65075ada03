/*
 * Runs health checks on a target computer over WMI, and each public method writes its verdict into
 * the CheckResult it is given. Every check follows the same steps: cast the custom-properties
 * object to its own type, look up the computer by id (stopping with a not-found message if there
 * is none), build a \\name\root\CIMV2 scope or a sub-namespace with connection options, then pass
 * a typed handler to Instance.EnumerateWMI. The handler closures set captured locals, and the
 * method reads them after enumeration returns to build the message and the success flag. Several
 * checks also add browse columns holding raw numbers. FileExistence can skip WMI for the local
 * host, and can run a find command remotely through the C$ share.
 */
using landetro.NSM.CustomProperties;
using landetro.NSM.Properties;
using MOW = System.Management;
using System;
using System.Collections.Generic;
using System.Linq;
using landetro.NSM.Checks;
using System.Management;
using System.Security.Permissions;
using System.IO;
using System.Diagnostics;
using landetro.NSM;
using System.Management.Automation;

namespace landetro.NSM.Engine
{
    [PermissionSetAttribute(SecurityAction.InheritanceDemand, Name = "FullTrust"),
     PermissionSetAttribute(SecurityAction.LinkDemand, Name = "FullTrust")]
    public partial class WMI
    {
        private const string OK_MARKER = "3C7CA03BE55B4289A6ADAA512E02379D";

        #region Exchange checks
        /// <summary>
        /// Passes only when every service named in the configured comma-separated list is found in
        /// state Running; any name still unmatched after enumeration is listed in the failure
        /// message.
        /// </summary>
        public void ExchangeServer(ICheckRunArguments args, CheckResult result)
        {
            bool allRunning = true;
            string endMessage = "";
            // Any exception, including a failed WMI connection, is caught below and turns into a
            // failed result carrying the exception text, rather than propagating to the caller.
            try
            {
                // The as-cast yields null for a properties object of another type, so the next
                // call would throw and land in the catch below.
                ExchangeServer_CustomProperties cp = args.AllProperties.CustomPropertiesObject as ExchangeServer_CustomProperties;

                ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
                if (cinfo == null)
                {
                    result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                    return;
                }

                string computerName = cinfo.Name;
                ConnectionOptions options = Ex.GetConnectionOptions(cinfo);
                string scope = "\\\\" + computerName + "\\root\\CIMV2";
                // The custom list replaces the default list outright; the two are never merged.
                string servicesToCheckList = cp.DefaultServiceList;
                if (cp.UseCustomServiceList) 
                {
                    servicesToCheckList = cp.CustomServiceList;
                }

                if (servicesToCheckList == null) 
                {
                    servicesToCheckList = string.Empty;
                }
                // Split on commas with no further filtering, so "MSExchangeIS, ,msexchangeis"
                // gives three entries, including a blank one.
                var servicesToCheck = servicesToCheckList.Split(',');

                // Used as a set of still-pending lowercased names; values are unused. In the
                // example above, the blank entry is skipped and the duplicate collapses to the
                // single key "msexchangeis".
                Dictionary<string, object> processToCheckHash = new Dictionary<string, object>();
                foreach (var serviceToCheck in servicesToCheck)
                {
                    string name = serviceToCheck.Trim().ToLowerInvariant();
                    if (string.IsNullOrWhiteSpace(name)) continue;
                    processToCheckHash[name] = null;
                }

                // Each enumerated service removes its lowercased Name from the pending set only if
                // its State equals Running case-insensitively, so a stopped service stays pending
                // just like one that does not exist.
                Action<Win32_Service_MOW> onRead = delegate(Win32_Service_MOW service_)
                {
                    Ex.Log("Service: " + service_.DisplayName);
                    Ex.Log("State : " + service_.State);
                    if (processToCheckHash.ContainsKey(service_.Name.ToLowerInvariant()) && "Running".Equals(service_.State, StringComparison.InvariantCultureIgnoreCase))
                    {
                        processToCheckHash.Remove(service_.Name.ToLowerInvariant());
                        Ex.Log("Service found: " + service_.Name);
                    }
                };

                // The adapter never touches the continue flag, so every service row is offered to
                // onRead.
                EnumerateWMIHandler<Win32_Service_MOW> handler = new EnumerateWMIHandler<Win32_Service_MOW>((Win32_Service_MOW mow, ref bool @continue) => onRead(mow));

                Instance.EnumerateWMI<Win32_Service_MOW>(scope, options,
                    Win32_Service_MOW.FIELDS_ALL, WMI.ONE_MIN, Win32_Service_MOW.NO_WHERE, handler);

                // An empty or all-blank list leaves nothing pending, so the check passes with an
                // empty message.
                allRunning = (processToCheckHash.Count == 0);

                if (!allRunning)
                {
                    endMessage = "The following services not found or not running: ";
                    string missingList = string.Empty;
                    // Names appear in dictionary enumeration order and already lowercased, not as
                    // the user typed them.
                    foreach (var missing in processToCheckHash.Keys)
                    {
                        // The emptiness test suppresses the separator before the first name,
                        // giving "a, b, c".
                        if (!string.IsNullOrWhiteSpace(missingList))
                        {
                            missingList += ", ";
                        }
                        missingList += missing;
                    }
                    endMessage = "The following services not found or not running: ";
                    endMessage += missingList;
                }

            }
            catch (Exception ex)
            {
                allRunning = false;
                endMessage = ex.Message;
                // indently, error calling wmi becasue of the firewall is showing as "the rpc server is unvailable", so let's translate it
                if (endMessage.StartsWith("The RPC server is unavailable."))
                {
                    // The hint is appended only when the raw message begins with that exact
                    // English text, so a localized exception message gets no hint.
                    endMessage += Ex.Translate(" (Invalid ip/computer name ?)");
                }
                // The error flag gets the untranslated exception message, while the end message
                // may also carry the appended hint.
                result.SetErrorOcurred(ex.Message);
            }
            // Reached on both the normal and the exception path; only the computer-not-found
            // return above skips it.
            result.SetEndMessage(allRunning, endMessage);
        }
        #endregion

        #region  VolumesNotEncryptedByMS
        /// <summary>
        /// Fails when the chosen drive's encryptable volume reports an encryption method of "none",
        /// and reports "Invalid drive" when no volume in the BitLocker namespace matches the drive
        /// letter.
        /// </summary>
        public void VolumesNotEncryptedByMS(ICheckRunArguments args, CheckResult result)
        {
            try
            {
                VolumesNotEncryptedByMS_CustomProperties cp = args.AllProperties.CustomPropertiesObject as VolumesNotEncryptedByMS_CustomProperties;

                ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
                if (cinfo == null)
                {
                    result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                    return;
                }

                string computerName = cinfo.Name;
                ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

                // The volume-encryption namespace only accepts connections at packet-privacy
                // level, so the level returned by GetConnectionOptions is raised for this check
                // only.
                options.Authentication = MOW.AuthenticationLevel.PacketPrivacy;

                bool successfully = true;
                string endMessge = string.Empty;
                string scope = "\\\\" + computerName + "\\root\\CIMV2\\Security\\MicrosoftVolumeEncryption";
                // Normalises the configured drive, so "C" and " c: " both become a letter followed
                // by a colon to compare with DriveLetter.
                string disk = cp.Disk.Trim();
                if (!disk.EndsWith(":"))
                {
                    disk += ":";
                }

                bool found = false;
                
                // Rows for other drive letters return at once; only the matching volume sets found
                // and may set the failure message.
                Action<Win32_EncryptableVolume_MOW> onRead = delegate(Win32_EncryptableVolume_MOW s)
                {
                    if (!disk.Equals(s.DriveLetter, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return;
                    }
                    found = true;
                    string method = s.getEncryptionAlgorithmText();
                    // The algorithm text is compared with the translated word, so a match depends
                    // on both coming through the same translation.
                    if (method == Ex.Translate("none"))
                    {
                        successfully = false;
                        endMessge = Ex.Translate("The volume for drive {0} uses {1} : encryption method", s.DriveLetter, method);
                    }
                    else
                    {
                        Ex.Log("Encryption algorirthm found for {0} : {1}", disk, method);
                    }
                };

                EnumerateWMIHandler<Win32_EncryptableVolume_MOW> handler = new EnumerateWMIHandler<Win32_EncryptableVolume_MOW>((Win32_EncryptableVolume_MOW mow, ref bool @continue) => onRead(mow));
                string where = Win32_EncryptableVolume_MOW.NO_WHERE;

                Instance.EnumerateWMI<Win32_EncryptableVolume_MOW>(scope, options,
                    Win32_EncryptableVolume_MOW.FIELDS_ALL, WMI.ONE_MIN, where, handler);

                // Not finding the drive overrides whatever the handler decided, because the
                // handler never ran its body.
                if (!found)
                {
                    result.SetEndMessage(false, Ex.Translate("Invalid drive"));
                    return;
                }

                result.SetEndMessage(successfully, endMessge);
            }
            catch (MOW.ManagementException exData)
            {
                // A trimmed, case-insensitive "Invalid namespace" means the BitLocker namespace is
                // absent, so an explanatory message is raised before the exception is rethrown
                // with its stack intact.
                if (string.Compare(exData.Message.Trim(),"Invalid namespace",true) == 0)
                {
                    result.RaiseMessage("Namespace ...\\MicrosoftVolumeEncryption is created during BitLocker installation, and is for BitLocker only.");
                }
                throw;
            }
        }
        #endregion

        #region DiskSpacePercent + DiskSpace
        /// <summary>
        /// Passes when the free share of the disk, in percent, is at least cp.Value. There is no
        /// try/catch, so WMI failures propagate to the caller.
        /// </summary>
        public void DiskSpacePercent(ICheckRunArguments args, CheckResult result)
        {
            DiskSpacePercent_CustomProperties cp = args.AllProperties.CustomPropertiesObject as DiskSpacePercent_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = cinfo.Name;
            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            string disk = cp.Disk.Trim();
            if (!disk.EndsWith(":")) 
            {
                disk += ":";
            }
            string scope = "\\\\" + computerName + "\\root\\CIMV2";

            // Both totals are in bytes and are written only by the handlers below, so they stay
            // zero if the drive never appears.
            ulong size = 0;
            ulong freespace = 0;

            // The first pass asks for the FIELDS_ONE_DAY field set; its values are kept unless the
            // second pass also finds the drive.
            Action<Win32_LogicalDisk_MOW> onReadFirst = t =>  
            {
                if (disk.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    size = Convert.ToUInt64(t.Size);
                    freespace = Convert.ToUInt64(t.FreeSpace);
                }
            };

            EnumerateWMIHandler<Win32_LogicalDisk_MOW> handlerFirst = new EnumerateWMIHandler<Win32_LogicalDisk_MOW>((Win32_LogicalDisk_MOW mow, ref bool @continue) => onReadFirst(mow));
            Instance.EnumerateWMI<Win32_LogicalDisk_MOW>(scope, options, Win32_LogicalDisk_MOW.FIELDS_ONE_DAY,
                WMI.ONE_MIN, Win32_LogicalDisk_MOW.NO_WHERE, handlerFirst);

            // The second pass uses FIELDS_ONE_MINUTE and writes the same locals, so when the drive
            // is in both result sets these later values are the ones used.
            Action<Win32_LogicalDisk_MOW> onRead = t =>  
            {
                if (disk.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    size = Convert.ToUInt64(t.Size);
                    freespace = Convert.ToUInt64(t.FreeSpace);
                }
            };

            EnumerateWMIHandler<Win32_LogicalDisk_MOW> handler = new EnumerateWMIHandler<Win32_LogicalDisk_MOW>((Win32_LogicalDisk_MOW mow, ref bool @continue) => onRead(mow));
            Instance.EnumerateWMI<Win32_LogicalDisk_MOW>(scope, options, Win32_LogicalDisk_MOW.FIELDS_ONE_MINUTE,
                WMI.ONE_MIN, Win32_LogicalDisk_MOW.NO_WHERE, handler);

            bool successfully = true;

            // A size of zero stands for a drive that no pass returned (or one reporting zero
            // size), and ends the check before any division.
            if (size == 0)
            {
                result.SetEndMessage(false, Ex.Translate("Invalid drive"));
                return;
            }

            double freepercent = 0;
            if (size != 0) 
            {
                // Example: size 500,000,000,000 and free 125,000,000,000 give 25.0, shown as
                // "25.00".
                freepercent = Convert.ToDouble(freespace) / Convert.ToDouble(size) * 100;
            }
            // The MB figures use integer division, so parts of a megabyte are dropped.
            ulong multiplier = Ex.GetMultiplier(UMTypes.MB);
            ulong used = size - freespace;
            // With the "#,###" format a value of 0 prints as an empty string, so a full disk shows
            // a blank free space.
            string message = Ex.Translate("total space: {0} MB, used space: {1} MB, free space: {2} MB ({3}%)",
                (size / multiplier).ToString("#,###"),
                (used / multiplier).ToString("#,###"), (freespace / multiplier).ToString("#,###"), freepercent.ToString("#.00"));
            // Example: 25.00% free against cp.Value 20 passes, while 15.5% fails; the comparison
            // uses the unrounded percentage.
            successfully = freepercent >= cp.Value;

            result.SetEndMessage(successfully, message);
            // Browse columns carry raw bytes, not the MB figures shown in the message.
            result.AddBrowseColumn("check drive", disk );
            result.AddBrowseColumn("check size", size);
            result.AddBrowseColumn("check used space", used);
            result.AddBrowseColumn("check free space", freespace);


        }

        /// <summary>
        /// Checks absolute disk usage in the unit chosen by cp.UMType: DontUseMore fails when used
        /// space exceeds the value, and HasAtLeast fails when free space is below it.
        /// </summary>
        public void DiskSpace(ICheckRunArguments args, CheckResult result)
        {
            DiskSpace_CustomProperties cp = args.AllProperties.CustomPropertiesObject as DiskSpace_CustomProperties;
            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = cinfo.Name;
            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);
            string disk = cp.Disk.Trim();
            if (!disk.EndsWith(":"))
            {
                disk += ":";
            }
            DiskSpace_CheckTypes checkType = cp.CheckType;
            // The threshold is cast to ulong and later compared with unit-scaled doubles, so it is
            // read in the same unit as the message figures.
            ulong value = (ulong)cp.Value;
            UMTypes um = cp.UMType;
            string scope = "\\\\" + computerName + "\\root\\CIMV2";

            double freespace = 0;
            ulong freespaceB = 0;
            double size = 0;
            ulong sizeB = 0;
            // Divisor that turns bytes into the configured unit; every comparison below uses these
            // scaled values.
            ulong multiplier = Ex.GetMultiplier(um);

            // Keeps both a scaled double and a raw byte count for size and free space, so the
            // message and the browse columns can use different units.
            Action<Win32_LogicalDisk_MOW> onReadFirst = t =>
            {
                if (disk.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    size = Convert.ToDouble(t.Size);
                    sizeB = Convert.ToUInt64(t.Size);

                    freespace = Convert.ToDouble(t.FreeSpace);
                    freespaceB = Convert.ToUInt64(t.FreeSpace);

                    size /= multiplier;
                    freespace /= multiplier;
                }
            };

            EnumerateWMIHandler<Win32_LogicalDisk_MOW> handlerFirst = new EnumerateWMIHandler<Win32_LogicalDisk_MOW>((Win32_LogicalDisk_MOW mow, ref bool @continue) => onReadFirst(mow));
            Instance.EnumerateWMI<Win32_LogicalDisk_MOW>(scope, options, Win32_LogicalDisk_MOW.FIELDS_ONE_DAY,
                WMI.ONE_MIN, Win32_LogicalDisk_MOW.NO_WHERE, handlerFirst);

            // Same body as onReadFirst but fed by the FIELDS_ONE_MINUTE query; when it finds the
            // drive it overwrites the values from the first pass.
            Action<Win32_LogicalDisk_MOW> onRead = t =>
            {
                if (disk.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    size = Convert.ToDouble(t.Size);
                    sizeB = Convert.ToUInt64(t.Size);

                    freespace = Convert.ToDouble(t.FreeSpace);
                    freespaceB = Convert.ToUInt64(t.FreeSpace);

                    size /= multiplier;
                    freespace /= multiplier;
                }
            };

            EnumerateWMIHandler<Win32_LogicalDisk_MOW> handler = new EnumerateWMIHandler<Win32_LogicalDisk_MOW>((Win32_LogicalDisk_MOW mow, ref bool @continue) => onRead(mow));
            Instance.EnumerateWMI<Win32_LogicalDisk_MOW>(scope, options, Win32_LogicalDisk_MOW.FIELDS_ONE_MINUTE,
                WMI.ONE_MIN, Win32_LogicalDisk_MOW.NO_WHERE, handler);

            // used comes from the unrounded values and is then rounded, so size minus used can
            // differ from the rounded freespace in the last decimal place.
            double used = Math.Round(size - freespace, 2);
            size = Math.Round(size, 2);
            freespace = Math.Round(freespace, 2);

            bool successfully = true;

            // This test comes after rounding, so a drive smaller than 0.005 of the chosen unit is
            // also reported as invalid.
            if (size == 0)
            {
                result.SetEndMessage(false, Ex.Translate("Invalid drive"));
                return;
            }

            // Raw byte difference for the message and the browse columns, independent of the
            // rounding above.
            ulong usedB = sizeB - freespaceB;
            // Example with a multiplier of 1,000: 2,500,500 bytes total and 1,000,000 free give
            // "total space: 2500.5, used space: 1500.5 free space: 1000 ..." followed by the byte
            // counts.
            string message = string.Format(Ex.Translate("total space: {0}, used space: {1} "
                + "free space: {2} {3}({4}, {5}, {6} bytes)"), size, used, size - used, um.ToString(), sizeB, usedB, freespaceB);

            // A check type outside these two cases leaves successfully true, so the check passes
            // on any valid drive.
            switch (checkType)
            {
                case DiskSpace_CheckTypes.DontUseMore:
                    // Example: DontUseMore with value 100 and used 100.4 fails, while 100.0 passes
                    // because equality is allowed.
                    if (used > value)
                    {
                        successfully = false;
                    }
                    break;
                case DiskSpace_CheckTypes.HasAtLeast:
                    if (freespace < value)
                    {
                        successfully = false;
                    }
                    break;
            }
            result.SetEndMessage(successfully, message);
            result.AddBrowseColumn("check drive", disk);
            result.AddBrowseColumn("check size", sizeB);
            result.AddBrowseColumn("check used space", usedB);
            result.AddBrowseColumn("check free space", freespaceB);
        }
        #endregion

        #region FileSize + FileExistence
        /// <summary>
        /// Passes when the file named by cp.FileName exists on the target and its size, in the
        /// chosen unit and rounded to two decimals, is at most cp.SizeValue.
        /// </summary>
        public void FileSize(ICheckRunArguments args, CheckResult result)
        {
            FileSize_CustomProperties cp = args.AllProperties.CustomPropertiesObject as FileSize_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = cinfo.Name;
            string cUserName = cinfo.UserName;
            string cPassword = cinfo.Password;

            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            bool successfully = true;
            // Replaced by the formatted success text or by the not-found text before it becomes
            // the end message.
            string template = "File: {0} size= {1} {2} ({3} bytes)";
            string scope = "\\\\" + computerName + "\\root\\CIMV2";
            string fileNotFound = Ex.Translate("File not found");


            string fileName = cp.FileName;
            UMTypes um = cp.UMType;
            ulong size = (ulong)cp.SizeValue;
            double actualSize =0;
            ulong actualSizeInBytes = 0;
            bool fileFound = false;
            ulong multiplier = Ex.GetMultiplier(um);

            // Any returned row counts as the file; if several rows came back, the last one decides
            // the size.
            Action<CIM_DataFile_MOW> onRead = delegate(CIM_DataFile_MOW s)
            {
                actualSize = (Convert.ToDouble(s.FileSize) / multiplier);
                actualSizeInBytes = (Convert.ToUInt64(s.FileSize));
                fileFound = true;
            };

            EnumerateWMIHandler<CIM_DataFile_MOW> handler = new EnumerateWMIHandler<CIM_DataFile_MOW>((CIM_DataFile_MOW mow, ref bool @continue) => onRead(mow));

            // The full file name is split on ':' into drive and directory, because CIM_DataFile
            // filters on Drive and Path separately.
            FileInfo file = new FileInfo(fileName);
            var fileNameGrouped = file.DirectoryName.Split(Path.VolumeSeparatorChar);
            string disk = fileNameGrouped[0] + Path.VolumeSeparatorChar;
            // Example: "C:\Logs\app.log" has DirectoryName "C:\Logs", giving disk "C:" and
            // fullpath "\Logs\", which the doubling below turns into "\\Logs\\" for WQL.
            string fullpath = fileNameGrouped[1] + Path.DirectorySeparatorChar;
            fullpath = fullpath.Replace("" + Path.DirectorySeparatorChar, "" + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar);

            // Single quotes are backslash-escaped and the Name filter uses the full path with
            // doubled backslashes, as WQL string literals require.
            string where = "Drive='" + disk + "'";
            // For a file in the drive root, DirectoryName is "C:\", the doubled path becomes four
            // backslashes, and the Path filter is left out, so only Drive and Name constrain the
            // query.
            if (!string.IsNullOrEmpty(fullpath) && String.Compare("\\\\\\\\", fullpath , StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                where += " AND Path='" + fullpath.Replace("'", "\\'") + "'";
            }
            where += " AND Name='" + fileName.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
            Instance.EnumerateWMI<CIM_DataFile_MOW>(scope, options, CIM_DataFile_MOW.FIELDS_ONE_MIN, WMI.ONE_MIN, where, handler);

            // Rounding happens before the threshold test, so 10.004 against a limit of 10 counts
            // as 10.00 and passes.
            actualSize = Math.Round(actualSize, 2);

            if (fileFound)
            {
                successfully = actualSize <= size;
                template = string.Format(template, fileName, actualSize, um,actualSizeInBytes);
            }
            else
            {
                successfully = false;
                // A missing file always fails, whatever the threshold.
                template = fileNotFound;
            }

            result.SetEndMessage(successfully, template);
            // Stays 0 when the file was not found.
            result.AddBrowseColumn("check size", actualSizeInBytes);
        }

        /// <summary>
        /// Depending on cp.FileExistence_Types, passes when the file is absent (DoesNotExist) or
        /// when it is present, with an optional case-insensitive search for cp.StringInFile in its
        /// contents.
        /// </summary>
        public void FileExistence(ICheckRunArguments args, CheckResult result)
        {
            FileExistence_CustomProperties cp = args.AllProperties.CustomPropertiesObject as FileExistence_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = cinfo.Name;
            string cUserName = cinfo.UserName;
            string cPassword = cinfo.Password;

            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            FileExistence_Types fileExistence_Type = cp.FileExistence_Types;

            string fileName = cp.FileName;
            string fileNotFound = Ex.Translate("File not found");
            string fileFound = Ex.Translate("File exists");
            string stringInFile = cp.StringInFile;

            bool successfully = true;
            string message = "";

            bool found = false;

            // On the local host the file system is checked directly, without WMI; note that the
            // path is resolved on this machine.
            if (Ex.IsCurrentHost(computerName))
            {
                found = File.Exists(fileName);
            }
            else
            {
                // Remote existence is a CIM_DataFile query on Name only; any returned row marks
                // the file as found.
                string scope = "\\\\" + computerName + "\\root\\CIMV2";
                Action<CIM_DataFile_MOW> onReadData = delegate(CIM_DataFile_MOW s)
                {
                    found = true;
                };

                EnumerateWMIHandler<CIM_DataFile_MOW> handleData = new EnumerateWMIHandler<CIM_DataFile_MOW>((CIM_DataFile_MOW mow, ref bool @continue) => onReadData(mow));

                // in wmi must scape \ just in the where clause
                string where = string.Format("Name = '{0}'", (fileName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"));
                Instance.EnumerateWMI<CIM_DataFile_MOW>(scope, options, CIM_DataFile_MOW.FIELDS_ONE_MIN, WMI.ONE_MIN, where, handleData);
            }
            // Any type other than DoesNotExist falls to the default branch and is treated as "must
            // exist".
            switch (fileExistence_Type)
            {
                #region DoesNotExist
                case FileExistence_Types.DoesNotExist:
                    if (found)
                    {
                        successfully = false;
                        message = fileFound;
                    }
                    else
                    {
                        successfully = true;
                        message = fileNotFound;
                    }
                    break;
                #endregion
                #region Exist, could also contain...
                default:
                    if (found)
                    {
                        string fileText = string.Empty;
                        string couldNotContainMessage = Ex.Translate("file not containing: {0}");
                        couldNotContainMessage = string.Format(couldNotContainMessage, stringInFile);

                        string containingMessage = Ex.Translate("file containing: {0}");
                        containingMessage = string.Format(containingMessage, stringInFile);

                        // Without MustContainsString, existence alone is enough to pass.
                        if (cp.MustContainsString)
                        {
                            if (Ex.IsCurrentHost(computerName))
                            {
                                // The whole file is read into memory and both sides are
                                // lowercased, so the search ignores case.
                                fileText = File.ReadAllText(fileName);
                                if (fileText.ToLowerInvariant().Contains(stringInFile.ToLowerInvariant()))
                                {
                                    successfully = true;
                                    message = containingMessage;
                                }
                                else
                                {
                                    successfully = false;
                                    message = couldNotContainMessage;
                                }
                            }
                            else
                            {
                                // find /c /i counts the lines containing the string, ignoring
                                // case; embedded double quotes are doubled so both arguments stay
                                // single quoted tokens.
                                string cmd = "find /c /i \"{0}\" \"{1}\"";
                                cmd = string.Format(cmd, (stringInFile ?? string.Empty).Replace("\"", "\"\""), (fileName ?? string.Empty).Replace("\"", "\"\""));
                                // A random name with its dot removed and a "tmp_" prefix names the
                                // scratch directory created under the remote C$ share.
                                string scriptFile = Path.GetRandomFileName();
                                scriptFile = "tmp_" + scriptFile.Replace(".", String.Empty);

                                string outputFile = Path.GetRandomFileName();
                                outputFile = outputFile.Replace(".", String.Empty) + ".cmd";


                                // Name of the file inside the scratch directory that receives the
                                // find output.
                                string resultFile = Path.GetRandomFileName();


                                // The administrative C$ share of the target, opened with the
                                // computer's stored credentials.
                                string remoteC = string.Format(@"\\{0}\C$", computerName);
                                string localScriptFullpath = string.Empty;
                                string localOutputfullpath = string.Empty;
                                string resultFileContent = string.Empty;
                                string readError = null;
                                // Holds the share connection; it is disposed in the outer finally
                                // even when connecting or running the command throws.
                                ConnectToFolderManager2 cf = new ConnectToFolderManager2();
                                try
                                {
                                    //## connect to the remote computer

                                    cf.ConnectToFolder(remoteC, cUserName, cPassword);

                                    //## using the currently connected remote computer
                                    try
                                    {
                                        // The scratch directory is created through the share, so
                                        // its FullName is a UNC path under \\computer\C$.
                                        DirectoryInfo remoteDir = new DirectoryInfo(remoteC);
                                        localScriptFullpath = remoteDir.CreateSubdirectory(scriptFile).FullName;
                                        localOutputfullpath = Path.Combine(localScriptFullpath, resultFile);

                                        // Output is redirected into the UNC path of the scratch
                                        // file, which lies in the same remote directory created
                                        // above.
                                        string cmdwmic = "cmd.exe /c " + cmd + "  >> " + localOutputfullpath;
                                        // Hands the command line to RunProcessAndWait together
                                        // with the target computer and the WMI connection options.
                                        RunProcessAndWait(computerName, options, cmdwmic, null, 0);
                                    }
                                    finally
                                    {
                                        // Runs even if starting the command threw. A read failure
                                        // is stored in readError instead of thrown, so the scratch
                                        // directory can still be deleted.
                                        try
                                        {
                                            localOutputfullpath = Path.Combine(localScriptFullpath, resultFile);
                                            if (File.Exists(localOutputfullpath))
                                            {
                                                using (StreamReader stream = File.OpenText(localOutputfullpath))
                                                {
                                                    resultFileContent = stream.ReadToEnd();
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            readError = ex.Message;
                                        }
                                        try
                                        {
                                            // The scratch directory is deleted recursively, and
                                            // any failure to delete it is swallowed so the check
                                            // result is not affected.
                                            if (Directory.Exists(localScriptFullpath))
                                            {
                                                Directory.Delete(localScriptFullpath, true);
                                            }
                                        }
                                        catch { }
                                    }

                                    //## disconnect remote
                                    cf.DisconectFromFolder();
                                }
                                finally
                                {
                                    if (cf != null)
                                        cf.Dispose();
                                }

                                // A failure to read the output fails the check and also flags it
                                // as an error, with the exception text as message.
                                if (readError != null)
                                {
                                    successfully = false;
                                    message = readError;
                                    result.SetErrorOcurred(readError);
                                }
                                else if (resultFileContent.Contains(":"))
                                {
                                    // find /c prints lines like "---------- C:\LOGS\APP.LOG: 3",
                                    // and the count is the text after the last colon, here " 3".
                                    var stringIndex = resultFileContent.Split(':');
                                    string dispCount = stringIndex[stringIndex.Length - 1];
                                    int count = 0;
                                    try
                                    {
                                        // Convert.ToInt32 accepts the surrounding spaces and line
                                        // break; unparsable text leaves count at 0, which fails
                                        // the check.
                                        count = Convert.ToInt32(dispCount);
                                    }
                                    catch { }

                                    if (count == 0)
                                    {
                                        successfully = false;
                                        message = couldNotContainMessage;
                                    }
                                    else
                                    {
                                        successfully = true;
                                        message = containingMessage;
                                    }
                                }
                                else
                                {
                                    // Output without any colon, for example an empty file when
                                    // find did not run, is treated as "string not found".
                                    successfully = false;
                                    message = couldNotContainMessage;
                                }
                            }
                        }
                        else
                        {
                            successfully = true;
                            message = fileFound;
                        }
                    }
                    else
                    {
                        successfully = false;
                        message = fileNotFound;
                    }
                    break;
                #endregion
            }

            result.SetEndMessage(successfully, message);
            // Records presence as 1 or 0 whatever the check type.
            result.AddBrowseColumn("check exist",found ? (byte)1 : (byte)0);

        }
        #endregion

        #region ProcessRunning, PhysicalDiskCondition, Services
        /// <summary>
        /// Passes when any running process has an ExecutablePath equal, ignoring case, to
        /// cp.ProcessName, so the setting must be a full path, not a bare executable name.
        /// </summary>
        public void ProcessRunning(ICheckRunArguments args, CheckResult result)
        {
            ProcessRunning_CustomProperties cp = args.AllProperties.CustomPropertiesObject as ProcessRunning_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }
            string computerName = cinfo.Name;
            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            bool successfully = true;
            string message = "";
            string scope = "\\\\" + computerName + "\\root\\CIMV2";
            string processIsNotRunning = Ex.Translate("Process {0} is not running");
            string processIsRunning = Ex.Translate("Process {0} is running");

            string processName = cp.ProcessName;
            bool running = false;

            Action<Win32_Process_MOW> onRead = delegate(Win32_Process_MOW p)
            {
                if (string.Compare(p.ExecutablePath, processName, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    running = true;
                }
            };

            EnumerateWMIHandler<Win32_Process_MOW> handler = new EnumerateWMIHandler<Win32_Process_MOW>((Win32_Process_MOW mow, ref bool @continue) => onRead(mow));
            // An empty filter enumerates every process on the target.
            string where = string.Empty;
            Instance.EnumerateWMI<Win32_Process_MOW>(scope, options, Win32_Process_MOW.FIELDS_ONE_MIN, WMI.ONE_MIN, where, handler);

            successfully = running;
            if (running)
            {
                message = string.Format(processIsRunning, processName);
            }
            else
            {
                message = string.Format(processIsNotRunning, processName);
            }

            result.SetEndMessage(successfully, message);
        }

        /// <summary>
        /// Fails when any physical disk reports a Status other than "OK", and lists each such disk
        /// in the message.
        /// </summary>
        public void PhisicalDiskCondition(ICheckRunArguments args, CheckResult result)
        {
            PhysicalDiskCondition_CustomProperties cp = args.AllProperties.CustomPropertiesObject as PhysicalDiskCondition_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }
            string computerName = cinfo.Name;
            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            bool successfully = true;
            string endMessge = "";
            string scope = "\\\\" + computerName + "\\root\\CIMV2";
            string template = Ex.Translate("Physical disk {0} status {1}");

            Action<Win32_DiskDrive_MOW> onRead = delegate(Win32_DiskDrive_MOW s)
            {
                // Each bad disk adds "Physical disk X status Y, " with a trailing separator; with
                // no disks, or only healthy ones, the check passes with an empty message.
                if (string.Compare(s.Status, "OK", StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    successfully = false;
                    endMessge += string.Format(template, s.DeviceID, s.Status) + ", ";
                }
            };

            EnumerateWMIHandler<Win32_DiskDrive_MOW> handler = new EnumerateWMIHandler<Win32_DiskDrive_MOW>((Win32_DiskDrive_MOW mow, ref bool @continue) => onRead(mow));
            Instance.EnumerateWMI<Win32_DiskDrive_MOW>(scope, options, Win32_DiskDrive_MOW.FIELDS_ONE_MIN, WMI.ONE_MIN, Win32_DiskDrive_MOW.NO_WHERE, handler);

            result.SetEndMessage(successfully, endMessge);
        }

        /// <summary>
        /// Finds one service by internal or display name, depending on cp.NameRule, and compares
        /// whether it is running with the expected cp.ServiceStatus.
        /// </summary>
        public void Services(ICheckRunArguments args, CheckResult result)
        {
            Services_CustomProperties cp = args.AllProperties.CustomPropertiesObject as Services_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }
            string computerName = cinfo.Name;
            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            bool successfully = true;
            string endMessge = "";
            string scope = "\\\\" + computerName + "\\root\\CIMV2";
            string serviceNotFound = Ex.Translate("Service not found");
            string serviceState = Ex.Translate("service state: {0}");

            ServiceStatus serviceStatus = cp.ServiceStatus;
            ServiceNameRules nameRule = cp.NameRule;
            string serviceName = cp.ServiceName;
            bool found = false;
            bool running = false;

            Action<Win32_Service_MOW> onRead = delegate(Win32_Service_MOW s)
            {
                // Only the InternalName and DisplayName rules can match; any other rule value
                // matches nothing, so the service counts as not found.
                if ((ServiceNameRules.InternalName == nameRule && String.Compare(serviceName, s.Name, StringComparison.InvariantCultureIgnoreCase) == 0) || ServiceNameRules.DisplayName == nameRule && String.Compare(serviceName, s.DisplayName, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    found = true;
                    // If more than one service matches, the last one enumerated sets the message
                    // and the running flag.
                    endMessge = string.Format(serviceState, s.State.ToLowerInvariant());
                    // Every state other than RUNNING, paused or pending states included, counts as
                    // not running.
                    switch (s.State.ToUpperInvariant())
                    {
                        case "RUNNING":
                            running = true;
                            break;
                        default:
                            running = false;
                            break;
                    }
                }
            };

            EnumerateWMIHandler<Win32_Service_MOW> handler = new EnumerateWMIHandler<Win32_Service_MOW>((Win32_Service_MOW mow, ref bool @continue) => onRead(mow));
            Instance.EnumerateWMI<Win32_Service_MOW>(scope, options, Win32_Service_MOW.FIELDS_ONE_MIN, WMI.ONE_MIN, Win32_DiskDrive_MOW.NO_WHERE, handler);


            if (found)
            {
                // Running passes only when the service runs, and Stoped passes only when it does
                // not; any other expected status keeps the initial success value.
                switch (serviceStatus)
                {
                    case ServiceStatus.Running:
                        successfully = running;
                        break;
                    case ServiceStatus.Stoped:
                        successfully = !running;
                        break;
                }
            }
            else
            {
                // A missing service fails for both Running and Stoped; other expected status
                // values keep successfully true but still report "Service not found".
                endMessge = serviceNotFound;
                switch (serviceStatus)
                {
                    case ServiceStatus.Running:
                        successfully = false;
                        break;
                    case ServiceStatus.Stoped:
                        successfully = false;
                        break;
                }
            }

            result.SetEndMessage(successfully, endMessge);
        }
        #endregion

        #region CPUUsage
        /// <summary>
        /// Passes when the LoadPercentage of the processor chosen by cp.ProcessorNumber is at most
        /// cp.MaxUsage, and fails when no processor has that DeviceID.
        /// </summary>
        public void CPUUsage(ICheckRunArguments args, CheckResult result)
        {
            CPUUsage_CustomProperties cp = args.AllProperties.CustomPropertiesObject as CPUUsage_CustomProperties;

            ComputerInfoWrapper cinfo = cp.GetComputerInfo(args.ComputerId);
            if (cinfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }
            string computerName = cinfo.Name;
            ConnectionOptions options = Ex.GetConnectionOptions(cinfo);

            bool successfully = true;
            string endMessge = Ex.Translate("CPU current usage: {0} %");
            string scope = "\\\\" + computerName + "\\root\\CIMV2";

            // Builds the DeviceID to match, so ProcessorNumber 0 gives "CPU0"; the comparison
            // below ignores case.
            string cpu = "CPU" + cp.ProcessorNumber.ToString();
            int maxUsage = cp.MaxUsage;
            int currentUsage = 0;
            string cpuNotFound = Ex.Translate("CPU not found");
            bool found = false;

            Action<Win32_Processor_MOW> onRead = delegate(Win32_Processor_MOW s)
            {
                if (cpu.ToLowerInvariant().Equals(s.DeviceID.ToLowerInvariant()))
                {
                    found = true;
                    // LoadPercentage is a single WMI sample, so the result reflects the moment of
                    // the query.
                    currentUsage = s.LoadPercentage;
                }
            };

            EnumerateWMIHandler<Win32_Processor_MOW> handler = new EnumerateWMIHandler<Win32_Processor_MOW>((Win32_Processor_MOW mow, ref bool @continue) => onRead(mow));

            Instance.EnumerateWMI<Win32_Processor_MOW>(scope, options, Win32_Processor_MOW.FIELDS_ONE_MIN, WMI.ONE_MIN, Win32_DiskDrive_MOW.NO_WHERE, handler);

            if (found)
            {
                endMessge = string.Format(endMessge, currentUsage);
                // Example: a load of 85 against a maximum of 90 passes, and 90 itself also passes.
                successfully = currentUsage <= maxUsage;
            }
            else
            {
                successfully = false;
                endMessge = cpuNotFound;
            }


            result.SetEndMessage(successfully, endMessge);
            // Reports 0 when the processor was not found.
            result.AddBrowseColumn("check cpu usage", Convert.ToUInt32(currentUsage));
        }
        #endregion

    }
}
