/*
 * Runs five monitoring checks against the computer chosen by the arguments' computer id: process
 * counters, printer status, local group membership, command-line output and VBScript output. Each
 * public check reads its custom properties, looks up the computer and stops with a failed result
 * if it is not found. It then queries or acts on that host and reports through SetEndMessage with
 * a success flag and a text. The WMI checks pass a handler from a per-check state object to
 * Instance.EnumerateWMI against the host's root\CIMV2 namespace, and read that state's fields once
 * the call returns. Remote command runs go through RunProcessAndWait, which starts a process
 * through Win32_Process.Create and polls until it is gone.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading;
using landetro.NSM.CustomProperties;
using landetro.NSM.Checks;
using System.IO;
using System.Diagnostics;
using System.Security.Permissions;
using landetro.NSM.Engine;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        #region ProcessProperties
        /// <summary>
        /// Checks one named process in up to two phases. A process enumeration gives its running
        /// flag and its thread and handle counts. Two raw performance samples taken half a second
        /// apart are reached only by check types that are not thread or handle counts. Every return
        /// inside the try passes through the finally block, so the result is set from whatever
        /// isFinalResuktSuccess and endMessage hold at that moment. A check type that matches no
        /// branch ends as success with an empty message.
        /// </summary>
        public void ProcessProperties(ICheckRunArguments args, CheckResult result)
        {
            // The custom properties must be of this type; with the as cast any other type gives
            // null, and the call on the next line would then throw.
            var props = args.AllProperties.CustomPropertiesObject as ProcessProperties_CustomProperties;

            var computerInfo = props.GetComputerInfo(args.ComputerId);
            if (computerInfo == null)
            {
                // The failure text is the ComputerNotFound prefix followed by the numeric id, so a
                // caller can see which computer id failed to resolve.
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            var host = computerInfo.Name;
            var connectionOptions = Ex.GetConnectionOptions(computerInfo);

            bool isFinalResuktSuccess = true;
            string endMessage = "";

            // The scope path is built from the host name, so a host "SRV1" gives
            // \\SRV1\root\CIMV2; the other checks in this class build the same path.
            var scopePath = "\\\\" + host + "\\root\\CIMV2";

            var messageNotRunning = Ex.Translate ("Process {0} is not running");
            var messageRunning = Ex.Translate ("Process {0} is running");

            // These defaults stand when the enumeration reports no matching process: running stays
            // false and the counts stay zero, which leads to the not-running failure below.
            ProcessCheckState process = new ProcessCheckState();
            process.processName = props.ProcessName;
            process.running = false;
            process.currentThreadCount = 0;
            process.processID = 0;
            process.currentHandleCount = 0;

            String messageThreadsCount = Ex.Translate ("No. of threads {0}");
            String messageHandlesCount = Ex.Translate ("No. of handles {0}");
            String messageProcessorTime = Ex.Translate ("processor time: {0} %");
            String messagePrivilegedTime = Ex.Translate ("privileged time: {0} %");
            String messageUserTime = Ex.Translate ("user time: {0} %");
            String messageVirtualBytes = Ex.Translate ("virtual bytes {0} KB");
            String messageWorkingSet = Ex.Translate ("working set {0} KB");

            EnumerateWMIHandler<Win32_Process_MOW> delegateProcess = process.enumerateProcess;
            // This enumeration runs before the try, so an exception thrown here skips the finally
            // block and no end message is set by this method.
            Instance.EnumerateWMI<Win32_Process_MOW>(
                        scopePath,
                        connectionOptions,
                        Win32_Process_MOW.FIELDS_ONE_MIN,
                        ONE_MIN,
                        Win32_Process_MOW.NO_WHERE,
                        delegateProcess);
            try
            {
                // In this branch the result is set here, and then the finally block sets the same
                // flag and text again.
                if (process.running == false)
                {
                    isFinalResuktSuccess = false;
                    endMessage = string.Format(messageNotRunning, process.processName);
                    result.SetEndMessage(false, string.Format(messageNotRunning, process.processName));
                    return;
                }

                if (props.ProcessCheckType == ProcessCheckTypes.NumberOfThreads)
                {
                    // Operator rule used by every branch below: Greater succeeds when the measured
                    // value exceeds Value, any other operator succeeds when it is at most Value.
                    // For example, 120 threads with Value 100 passes under Greater and fails
                    // otherwise.
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = process.currentThreadCount > props.Value;
                    else
                        isFinalResuktSuccess = process.currentThreadCount <= props.Value;

                    endMessage = string.Format(messageThreadsCount, process.currentThreadCount);
                    return;
                }

                if (props.ProcessCheckType == ProcessCheckTypes.NumberOfHandles)
                {
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = process.currentHandleCount > props.Value;
                    else
                        isFinalResuktSuccess = process.currentHandleCount <= props.Value;

                    endMessage = string.Format(messageHandlesCount, process.currentHandleCount);
                    return;
                }

                // Fields ending in 1 hold the first sample and fields ending in 2 the second; nr
                // tells the shared handler which set to fill. Both sets start at zero, so a
                // process missing from a sample leaves zeros there.
                ProcessPerfCheckState column = new ProcessPerfCheckState();
                column.process = process;
                column.percentProcessorTime1 = 0.0;
                column.percentUserTime1 = 0.0;
                column.percentPrivilegedTime1 = 0.0;
                column.nano1 = 0.0;
                column.virtualBytes1 = 0;
                column.workingSet1 = 0;
                column.percentProcessorTime2 = 0.0;
                column.percentUserTime2 = 0.0;
                column.percentPrivilegedTime2 = 0.0;
                column.nano2 = 0.0;
                column.virtualBytes2 = 0;
                column.workingSet2 = 0;
                column.nr = 1;
                // The same handler delegate serves both enumerations; only the value of nr differs
                // between the two calls.
                EnumerateWMIHandler<Win32_PerfRawData_PerfProc_Process_MOW> enumerate1 = column.enumerateColumns;
                Instance.EnumerateWMI<Win32_PerfRawData_PerfProc_Process_MOW>(
                                        scopePath,
                                        connectionOptions,
                                        Win32_PerfRawData_PerfProc_Process_MOW.FIELDS_ONE_MIN,
                                        ONE_MIN,
                                        Win32_PerfRawData_PerfProc_Process_MOW.NO_WHERE,
                                        enumerate1);
                // The half-second pause lets the raw counters advance, so the differences between
                // the two samples span a real interval.
                Thread.Sleep(500);
                column.nr = 2;
                Instance.EnumerateWMI<Win32_PerfRawData_PerfProc_Process_MOW>(
                                        scopePath,
                                        connectionOptions,
                                        Win32_PerfRawData_PerfProc_Process_MOW.FIELDS_ONE_MIN,
                                        ONE_MIN,
                                        Win32_PerfRawData_PerfProc_Process_MOW.NO_WHERE,
                                        enumerate1);

                // nano1 is the earlier timestamp, so both this difference and the time differences
                // below are usually negative and their ratio comes out positive. Equal timestamps
                // set all three percentages to zero instead of dividing by zero.
                var diffNano = column.nano1 - column.nano2;
                if (diffNano == 0)
                {
                    column.percentProcessorTime1 = 0.0;
                    column.percentUserTime1 = 0.0;
                    column.percentPrivilegedTime1 = 0.0;
                }
                else
                {
                    // Percentage is the counter's growth over the timestamp's growth, times 100.
                    // Example: first sample 1,000,000 time and 10,000,000 nano, second sample
                    // 3,500,000 and 15,000,000 give (-2,500,000 / -5,000,000) * 100 = 50.
                    column.percentProcessorTime1 = ((column.percentProcessorTime1 - column.percentProcessorTime2) / (column.nano1 - column.nano2)) * 100;
                    column.percentUserTime1 = ((column.percentUserTime1 - column.percentUserTime2) / (column.nano1 - column.nano2)) * 100;
                    column.percentPrivilegedTime1 = ((column.percentPrivilegedTime1 - column.percentPrivilegedTime2) / (column.nano1 - column.nano2)) * 100;
                }

                // Memory is the mean of the two samples converted to KB. Example: 2,048,000 and
                // 4,096,000 bytes average to 3,072,000, which divided by 1024 is 3000 KB. The
                // results overwrite the first-sample fields.
                column.virtualBytes1 = (column.virtualBytes1 + column.virtualBytes2) / 2 / 1024;
                column.workingSet1 = (column.workingSet1 + column.workingSet2) / 2 / 1024;

                // Processor, user and privileged time compare the percentages computed above
                // against Value with the same operator rule.
                if (props.ProcessCheckType == ProcessCheckTypes.ProcessorTime)
                {
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = column.percentProcessorTime1 > props.Value;
                    else
                        isFinalResuktSuccess = column.percentProcessorTime1 <= props.Value;

                    endMessage = string.Format(messageProcessorTime, column.percentProcessorTime1);
                    return;
                }

                if (props.ProcessCheckType == ProcessCheckTypes.UserTime)
                {
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = column.percentUserTime1 > props.Value;
                    else
                        isFinalResuktSuccess = column.percentUserTime1 <= props.Value;

                    endMessage = string.Format(messageUserTime, column.percentUserTime1);
                    return;
                }

                if (props.ProcessCheckType == ProcessCheckTypes.PrivilegedTime)
                {
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = column.percentPrivilegedTime1 > props.Value;
                    else
                        isFinalResuktSuccess = column.percentPrivilegedTime1 <= props.Value;

                    endMessage = string.Format(messagePrivilegedTime, column.percentPrivilegedTime1);
                    return;
                }

                // Physical memory is judged on the working set in KB and virtual memory on virtual
                // bytes in KB, so Value must be given in KB for these types.
                if (props.ProcessCheckType == ProcessCheckTypes.PhysicalMemory)
                {
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = column.workingSet1 > props.Value;
                    else
                        isFinalResuktSuccess = column.workingSet1 <= props.Value;

                    endMessage = string.Format(messageWorkingSet, column.workingSet1);
                    return;
                }

                if (props.ProcessCheckType == ProcessCheckTypes.VirtualMemory)
                {
                    if (props.Operator == ProcessPropertiesOperators.Greater)
                        isFinalResuktSuccess = column.virtualBytes1 > props.Value;
                    else
                        isFinalResuktSuccess = column.virtualBytes1 <= props.Value;

                    endMessage = string.Format(messageVirtualBytes, column.virtualBytes1);
                    return;
                }
            }
            finally
            {
                // Runs after every return inside the try, so every path past the first enumeration
                // sets the result exactly here.
                result.SetEndMessage(isFinalResuktSuccess, endMessage);
            }
        }

        #endregion

        /// <summary>
        /// Looks up one printer by name on the host through Win32_Printer and judges its status
        /// code. The state object collects the names of the printers seen, whether the configured
        /// one was found, and its current status.
        /// </summary>
        public void PrinterAvialability(ICheckRunArguments args, CheckResult result)
        {
            var props = args.AllProperties.CustomPropertiesObject as PrinterAvailability_CustomProperties;

            var computerInfo = props.GetComputerInfo(args.ComputerId);
            if (computerInfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            var host = computerInfo.Name;
            var connectionOptions = Ex.GetConnectionOptions(computerInfo);
            bool isFinalResuktSuccess = true;
            string endMessage = "";

            var scopePath = "\\\\" + host + "\\root\\CIMV2";

            var messageStatus = Ex.Translate ("printer status: {0}");
            var messageNotFound = Ex.Translate ("printer not found {0}");

            PrinterCheckState printer = new PrinterCheckState();
            printer.printerName = props.PrinterName;
            printer.currentPrinterStatus = 0;
            printer.detectedErrorState = 0;
            printer.printerState = 0;
            printer.printerStatus = 0;
            printer.found = false;
            printer.detectedPrinters = "";

            var newLine = Environment.NewLine;
            EnumerateWMIHandler<Win32_Printer_MOW> enumerator1 = printer.enumerateProps;
            Instance.EnumerateWMI<Win32_Printer_MOW>(
                                    scopePath,
                                    connectionOptions,
                                    Win32_Printer_MOW.FIELDS_ONE_MIN,
                                    ONE_SEC,
                                    Win32_Printer_MOW.NO_WHERE,
                                    enumerator1);
            // The list of detected printers is added to the result before the found test, so it
            // appears even when the configured printer is missing.
            result.AddMessage("Detected printers: " + printer.detectedPrinters);

            // A missing printer fails with its name filled into the translated "not found" text.
            if (printer.found == false)
            {
                endMessage = messageNotFound;
                result.SetEndMessage(false, string.Format(endMessage, printer.printerName));
                return;
            }

            // Only codes 3, 4 and 5 (idle, printing, warming up) count as success. Example: code 4
            // passes with "Printing" and code 7 fails with "Offline".
            isFinalResuktSuccess = (printer.currentPrinterStatus == 3 || printer.currentPrinterStatus == 4 || printer.currentPrinterStatus == 5);

            // Codes outside 1 to 7 keep this untranslated default "Other", while code 1 gets the
            // translated form of the same word.
            String status = "Other";
            switch (printer.currentPrinterStatus)
            {
                case 1: status = Ex.Translate ("Other"); break;
                case 2: status = Ex.Translate ("Unknown"); break;
                case 3: status = Ex.Translate ("Idle"); break;
                case 4: status = Ex.Translate ("Printing"); break;
                case 5: status = Ex.Translate ("Warming up"); break;
                case 6: status = Ex.Translate ("Stopped printing"); break;
                case 7: status = Ex.Translate ("Offline"); break;
            }

            endMessage = string.Format(messageStatus, status);

            result.SetEndMessage(isFinalResuktSuccess, endMessage);
        }

        /// <summary>
        /// Fails unless the domain and group are found and every member reported for them appears
        /// in the comma-separated allowed list. The allowed names are compared without regard to
        /// case, and any member left over is listed in the failure text.
        /// </summary>
        public void UserAndGroupMembership(ICheckRunArguments args, CheckResult result)
        {
            var props = args.AllProperties.CustomPropertiesObject as UserAndGroupMembership_CustomProperties;

            var computerInfo = props.GetComputerInfo(args.ComputerId);
            if (computerInfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            var host = computerInfo.Name;
            var connectionOptions = Ex.GetConnectionOptions(computerInfo);
            bool isFinalResuktSuccess = true;
            string endMessage = "";

            var scopePath = "\\\\" + host + "\\root\\CIMV2";

            GroupMembershipCheckState groupUser = new GroupMembershipCheckState();
            groupUser.owner = this;
            groupUser.domainName = props.Domain;
            groupUser.groupName = props.Group;
            string allowedMembers = props.AllowedMembers;

            // The dictionary is used as a case-insensitive set; its values are never read.
            Dictionary<string, object> checkedList = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            // Each entry is trimmed, so "Admin, bob ,Eve" gives Admin, bob and Eve. Repeated names
            // collapse into one key, and an empty entry such as the middle of "a,,b" adds an empty
            // key.
            foreach (string member in allowedMembers.Split(','))
            {
                var user = member.Trim();
                checkedList[user] = null;
            }

            // Whatever keys remain in currentList after the allowed names are removed below are
            // reported as not allowed members.
            groupUser.currentList = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            groupUser.domainFound = false;
            groupUser.groupFound = false;

            EnumerateWMIHandler<Win32_GroupUser_MOW> enumerateGroupUsers = groupUser.enumerateGroupUsers;
            // No filter is passed here, so the query covers every Win32_GroupUser association on
            // the host.
            var where = "";
            Instance.EnumerateWMI<Win32_GroupUser_MOW>(
                            scopePath,
                            connectionOptions,
                            Win32_GroupUser_MOW.FIELDS_ONE_MIN,
                            ONE_MIN,
                            where,
                            enumerateGroupUsers);
            // When both are missing the text reads "domain not found: X, group not found: Y". The
            // group part is not passed through Translate.
            if (!groupUser.domainFound || !groupUser.groupFound)
            {
                isFinalResuktSuccess = false;

                if (!groupUser.domainFound)
                    endMessage = Ex.Translate ("domain not found: ") + groupUser.domainName;
                if (!groupUser.groupFound)
                {
                    if (!groupUser.domainFound)
                        endMessage += ", ";
                    endMessage += "group not found: " + groupUser.groupName;
                }

                result.SetEndMessage(isFinalResuktSuccess, endMessage);
                return;
            }

            // Keys are removed from currentList, so after this loop it holds only members that are
            // absent from the allowed list.
            foreach (string allowedMember in checkedList.Keys)
            {
                if (groupUser.currentList.ContainsKey(allowedMember))
                    groupUser.currentList.Remove(allowedMember);
            }

            isFinalResuktSuccess = true;
            endMessage = string.Empty;
            // Example: allowed "Admin,bob" and members admin, Bob and eve leave only eve, giving a
            // failure with "not allowed members: eve".
            if (groupUser.currentList.Count != 0)
            {
                isFinalResuktSuccess = false;
                foreach (string key in groupUser.currentList.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(endMessage))
                        endMessage += ", ";
                    endMessage += key;
                }
                endMessage = "not allowed members: " + endMessage;
            }

            result.SetEndMessage(isFinalResuktSuccess, endMessage);
        }

        /// <summary>
        /// Splits WMI association paths into names. Example: groupComponent
        /// \\H\root\cimv2:Win32_Group.Domain="DOM",Name="Admins" gives domain DOM and group Admins.
        /// A partComponent ending in Win32_UserAccount.Domain="DOM",Name="bob" gives domainFromUser
        /// DOM and user bob. Quotes are stripped from every value.
        /// </summary>
        private void GetGroupAndUser(String groupComponent, String partComponent,
            out String domain, out String group, out String user, out String domainFromUser)
        {
            var domainGroup = groupComponent.Split(',');

            int pos = domainGroup[0].IndexOf(".Domain=");
            domain = domainGroup[0].Substring(pos + ".Domain=".Length);
            domain = domain.Replace("\"", string.Empty);

            // The group name is read from the second comma-separated piece, so a group path must
            // contain at least one comma.
            pos = domainGroup[1].IndexOf("Name=");
            group = domainGroup[1].Substring(pos + "Name=".Length);
            group = group.Replace("\"", string.Empty);

            var domainUser = partComponent.Split(',');
            pos = domainUser[0].IndexOf(".Domain=");
            domainFromUser = domainUser[0].Substring(pos + ".Domain=".Length);
            domainFromUser = domainFromUser.Replace("\"", string.Empty);

            // The user name is the whole tail after the first "Name=" in the full partComponent,
            // not only the second piece, so a comma inside the name is kept.
            pos = partComponent.IndexOf("Name=");
            user = partComponent.Substring(pos + "Name=".Length);
            user = user.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Runs an executable with parameters and matches its standard output against ResultText.
        /// On the current host it is started directly. On a remote host it runs through cmd.exe,
        /// launched with WMI, which appends its output to a file in a temporary folder on the
        /// host's C$ share; the file is read back and the folder deleted.
        /// </summary>
        public void CommandLineExecutableOutput(ICheckRunArguments args, CheckResult result)
        {
            var props = args.AllProperties.CustomPropertiesObject as CommandLineExecutableOutput_CustomProperties;

            var computerInfo = props.GetComputerInfo(args.ComputerId);
            if (computerInfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            var host = computerInfo.Name;
            var userName = computerInfo.UserName;
            var password = computerInfo.Password;

            var connectionOptions = Ex.GetConnectionOptions(computerInfo);


            var fileToRun = props.FileToRun;
            var parameters = props.Parameters;
            var resultText = props.ResultText;
            var successType = props.SuccessType;

            bool isFinalResuktSuccess = true;
            string endMessage = "";

            string executionResult = string.Empty;
            
            
            // A local run reads standard output straight from the pipe, so no share, temporary
            // file or credentials are involved.
            if (Ex.IsCurrentHost(host))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = fileToRun;
                startInfo.Arguments = parameters;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.CreateNoWindow = true;

                Process process = new Process();
                process.StartInfo = startInfo;
                process.Start();
                // Output is read to the end before waiting, because a child that fills the
                // redirected pipe would block and never exit while this side waits.
                executionResult = process.StandardOutput.ReadToEnd();

                // Wait for Exit
                process.WaitForExit();
            }
            else
            {
                // The folder name is "GFINSM_" plus a random file name with its dot removed, so
                // each run gets its own folder.
                var tempFolderName = System.IO.Path.GetRandomFileName();
                tempFolderName = "GFINSM_" + tempFolderName.Replace(".", string.Empty);

                var tempFileName = System.IO.Path.GetRandomFileName();
                tempFileName = tempFileName.Replace(".", string.Empty) + ".cmd";

                var outputFileName = System.IO.Path.GetRandomFileName();
                // Example: host "SRV1" gives \\SRV1\C$, the root of the host's C drive reached
                // over the administrative share.
                var networkPath = String.Format(@"\\{0}\C$", host);
                var tempFolderNetworkPath = string.Empty;
                var formattedParameters = "\"{0}\" {1}";

                var outputFile = string.Empty;

                // The share is opened with the computer's user name and password for the file work
                // below, and disconnected once cleanup is done.
                using (var folderManager = new ConnectToFolderManager2())
                {
                    folderManager.ConnectToFolder(networkPath, userName, password);

                    try
                    {
                        //create temp folder
                        var baseDir = new System.IO.DirectoryInfo(networkPath);
                        // FullName is the UNC path of the new folder, for example
                        // \\SRV1\C$\GFINSM_ab12cd34ef5.
                        tempFolderNetworkPath = baseDir.CreateSubdirectory(tempFolderName).FullName;

                        // The executable is quoted so a path with spaces stays one token. Example:
                        // "ipconfig" with "/all" gives "ipconfig" /all with quotes around
                        // ipconfig.
                        formattedParameters = String.Format(formattedParameters, fileToRun, parameters);
                        outputFile = System.IO.Path.Combine(tempFolderNetworkPath, outputFileName);
                        // The redirect target is the UNC path, so the remote cmd.exe writes back
                        // into the share folder created above. The call returns only after that
                        // process has exited.
                        RunProcessAndWait(host, connectionOptions, "cmd.exe /c " + formattedParameters + "  >> " + outputFile);
                    }
                    finally
                    {
                        // The output is read in the finally block, so whatever was written is
                        // still collected when the run throws. A read error is only logged.
                        try
                        {
                            // The path is combined again because the try may have stopped before
                            // outputFile was assigned.
                            outputFile = System.IO.Path.Combine(tempFolderNetworkPath, outputFileName);
                            if (System.IO.File.Exists(outputFile) == true)
                            {
                                using (var sr = System.IO.File.OpenText(outputFile))
                                {
                                    executionResult = sr.ReadToEnd();
                                }
                            }
                        }
                        catch( Exception ex )
                        {
                            NSMLog.LogException (ex);
                        }

                        // The folder and its output file are removed with any error ignored, so a
                        // failed delete does not replace the check's own result or exception.
                        try
                        {
                            if (System.IO.Directory.Exists(tempFolderNetworkPath))
                            {
                                System.IO.Directory.Delete(tempFolderNetworkPath, true);
                            }
                        }
                        catch
                        {
                        }
                    }

                    folderManager.DisconectFromFolder();
                }
            }

            // A null, empty or whitespace-only output becomes an empty string, which lets the
            // lowercase and contains calls below run.
            if (string.IsNullOrWhiteSpace(executionResult))
                executionResult = string.Empty;

            if (string.IsNullOrWhiteSpace(resultText))
                resultText = string.Empty;


            // Matching is a case-insensitive substring test. An empty ResultText is contained in
            // any output, so ContainsString then always passes and NotContainsString always fails.
            bool resultContains = (executionResult.ToLowerInvariant().Contains(resultText.ToLowerInvariant()));

            // A success type other than these two leaves isFinalResuktSuccess at its initial true.
            switch (successType)
            {
                case CommandLineSuccessTypes.ContainsString:
                    isFinalResuktSuccess = resultContains;
                    break;
                case CommandLineSuccessTypes.NotContainsString:
                    isFinalResuktSuccess = !resultContains;
                    break;
            }

            // The whole output, not only the matched part, becomes the end message.
            endMessage = executionResult;
            result.SetEndMessage(isFinalResuktSuccess, endMessage);
        }

        /// <summary>
        /// Starts commandLine on the host through WMI and blocks until the process is gone.
        /// Failures are logged and rethrown to the caller. With timeoutMs left at 0 the wait is
        /// effectively unbounded, and exePath, when given, is used as the working directory.
        /// </summary>
        private static void RunProcessAndWait(string host, System.Management.ConnectionOptions connectionOptions, string commandLine, string exePath = null, int timeoutMs = 0)
        {
            try
            {
                Ex.TraceWnd("RunProcessAndWait - enter");

                var messageAccessDenied = Ex.Translate("Access denied");
                var messageInsufficientPrivilege = Ex.Translate("Insufficient privilege");
                var messagePathNotFound = Ex.Translate("Path not found '{0}'");
                var messageInvalidParameter = Ex.Translate("Invalid parameter");
                var messageUnknownFailure = Ex.Translate("Unknown failure");

                var scopePath = "\\\\" + host + "\\root\\CIMV2";
                // Connecting here means a wrong host or bad credentials throw before any process
                // is created.
                System.Management.ManagementScope scope = new System.Management.ManagementScope(scopePath, connectionOptions);
                Ex.TraceWnd("RunProcessAndWait - scope.Connect");
                scope.Connect();
                Ex.TraceWnd("RunProcessAndWait - after scope.Connect");

                System.Management.ManagementClass classInstance = new System.Management.ManagementClass("Win32_Process");
                classInstance.Scope = scope;

                System.Management.ManagementClass startupInstance = new System.Management.ManagementClass("WIN32_ProcessStartup");
                // A ShowWindow value of 0 starts the process with its window hidden.
                startupInstance["ShowWindow"] = 0;
                startupInstance.Scope = scope;

                Ex.TraceWnd("RunProcessAndWait - W...");
                var inParameters = classInstance.GetMethodParameters("Create");
                inParameters["CommandLine"] = commandLine;
                if (string.IsNullOrWhiteSpace(exePath) == false)
                {
                    inParameters["CurrentDirectory"] = exePath;
                }
                inParameters["ProcessStartupInformation"] = startupInstance;

                Ex.TraceWnd("RunProcessAndWait - .IM");
                // Create returns the new process id and a status code in its out parameters.
                var outParameters = classInstance.InvokeMethod("Create", inParameters, null);

                object processId = outParameters["ProcessId"];
                object returnValue = outParameters["ReturnValue"];

                // A non-zero status becomes an exception: 2 access denied, 3 insufficient
                // privilege, 9 path not found, 21 invalid parameter, anything else unknown
                // failure. Access and privilege codes throw SecurityException so callers can tell
                // them apart.
                int returnInt = int.Parse(returnValue.ToString());
                if (returnInt != 0)
                {
                    switch (returnInt)
                    {
                        case 0:
                            break;  // no error
                        case 2:
                            throw new System.Security.SecurityException(messageAccessDenied);
                        case 3:
                            throw new System.Security.SecurityException(messageInsufficientPrivilege);
                        case 9:
                            // The path shown is exePath, which is null when the caller did not
                            // pass one.
                            throw new Exception(string.Format(messagePathNotFound, exePath));
                        case 21:
                            throw new Exception(messageInvalidParameter);
                        default:
                            throw new Exception(messageUnknownFailure);
                    }
                }
                // The deadline counts from the moment the process was created. Example: timeoutMs
                // 5000 allows about five seconds.
                DateTime dtEnd = DateTime.UtcNow;

                if (timeoutMs > 0)
                {
                    dtEnd = dtEnd.AddMilliseconds(timeoutMs);
                }
                else
                {
                    // With no timeout the deadline is one month ahead, which in practice means
                    // waiting until the process ends.
                    dtEnd = dtEnd.AddMonths(1);
                }
                Ex.TraceWnd("RunProcessAndWait - waitfor exit");
                while (true)
                {
                    bool processExists = false;
                    // Each poll asks the host whether a process with the returned id still exists;
                    // zero matches ends the wait.
                    string process = "Select ProcessId FROM Win32_Process WHERE ProcessId = " + processId.ToString();
                    ObjectQuery query = new ObjectQuery(process);
                    using (ManagementObjectSearcher search = new ManagementObjectSearcher(scope, query))
                    {
                        ManagementObjectCollection mObjs = search.Get();
                        processExists = (mObjs.Count != 0);
                    }
                    if (processExists)
                    {
                        // The deadline is tested only while the process still exists, so one that
                        // exits at any time ends the loop normally.
                        if (dtEnd < DateTime.UtcNow)
                        {
                            throw new TimeoutException();
                        }
                        System.Threading.Thread.Sleep(300);
                        continue;
                    }

                    break;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with separators and then rethrown unchanged with throw,
                // keeping its original stack.
                NSMLog.LogInfo("----------------------------------------------");
                NSMLog.LogInfo("this is you are looking for is in RunProcessAndWait (try-finaly). and it will be throw ...");
                NSMLog.LogException(ex);
                NSMLog.LogInfo("----------------------------------------------");

                throw;
            }
        }

        /// <summary>
        /// Runs a function from a VBScript file against the host and judges its text output. Output
        /// lacking OK_MARKER fails and is reported as is. Otherwise the marker is removed and the
        /// trimmed output is compared with ResultText by equality or containment, both ignoring
        /// case.
        /// </summary>
        public void VBScript(ICheckRunArguments args, CheckResult result)
        {
            Ex.TraceWnd("*VBScript");

            var props = args.AllProperties.CustomPropertiesObject as VBScript_CustomProperties;

            var computerInfo = props.GetComputerInfo(args.ComputerId);
            if (computerInfo == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            var host = computerInfo.Name;
            var userName = computerInfo.UserName;
            var password = computerInfo.Password;
            Ex.TraceWnd("VBScript host: " + host);
            Ex.TraceWnd("VBScript User:" + userName);
            var connectionOptions = Ex.GetConnectionOptions(computerInfo);

            var scriptFile = props.ScriptFile;
            var messageFileNotExists = Ex.Translate ("File not found: {0}");

            // The script path is tested on the machine running this check, and a missing file
            // fails before anything is sent to the host.
            if (System.IO.File.Exists(scriptFile) == false)
            {
                result.SetEndMessage(false, string.Format(messageFileNotExists, scriptFile));
                return;
            }

            var functionToCall = props.VbFunctionToExecute;
            var parameters = props.Parameters;
            var resultText = props.ResultText;
            var successType = props.SuccessType;

            bool isFinalResuktSuccess = true;
            string endMessage = "";

            var messageNoResult = Ex.Translate ("No result! (syntax error?)");


            // The host, credentials, connection options, script file, function name and parameters
            // all go to ExecuteVBScript, which returns the text that is judged below.
            string executionResult = ExecuteVBScript(host, userName, password, connectionOptions, scriptFile, functionToCall, parameters);

            Ex.TraceWnd("VBScript executionResult.Contains(okMarker)");
            // Output without the marker is treated as a failed run. Empty output gets the "no
            // result" text, and any other output is shown as it came back.
            if (executionResult.Contains(OK_MARKER) == false)
            {
                if (string.IsNullOrWhiteSpace(executionResult))
                    result.SetEndMessage(false, messageNoResult);
                else
                    result.SetEndMessage(false, executionResult);
                return;
            }

            Ex.TraceWnd("VBScript executionResult.Replace");
            // Every occurrence of the marker is removed, and the remaining text is trimmed before
            // comparison.
            executionResult = executionResult.Replace(OK_MARKER, string.Empty);
            if (string.IsNullOrWhiteSpace(resultText))
                resultText = string.Empty;

            executionResult = executionResult.Trim();
            resultText = resultText.Trim();

            // The containment test ignores case. An empty ResultText is contained in any output.
            bool resultContains = (executionResult.ToLowerInvariant().Contains(resultText.ToLowerInvariant()));

            Ex.TraceWnd(" switch (successType)");
            switch (successType)
            {
                case VbScriptSuccessTypes.IsEqual:
                    // Equality ignores case after trimming on both sides. Example: output " OK "
                    // and ResultText "ok" compare equal.
                    isFinalResuktSuccess = (string.Compare(executionResult, resultText, StringComparison.InvariantCultureIgnoreCase) == 0);
                    break;
                case VbScriptSuccessTypes.IsNotEqual:
                    isFinalResuktSuccess = !(string.Compare(executionResult, resultText, StringComparison.InvariantCultureIgnoreCase) == 0);
                    break;
                case VbScriptSuccessTypes.ContainsString:
                    isFinalResuktSuccess = resultContains;
                    break;
                case VbScriptSuccessTypes.NotContainsString:
                    isFinalResuktSuccess = !resultContains;
                    break;
            }

            // The cleaned output is the end message whether the check passes or fails.
            endMessage = executionResult;


            Ex.TraceWnd("VBScript: successfully " + isFinalResuktSuccess.ToString());
            Ex.TraceWnd("VBScript: endmessage " + endMessage);

            result.SetEndMessage(isFinalResuktSuccess, endMessage);
        }
    }
}
