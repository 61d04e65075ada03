/*
 * Runs Linux monitoring checks over SSH. Each public check method reads its custom properties and
 * then either builds a bash script with arguments or reads remote files and parses them locally;
 * the outcome goes onto the CheckResult as a pass/fail end message. Script checks go through
 * executeScript or GetScriptTextResult. These resolve the computer, get a connection from
 * GetLinuxConnectionInfo (which test-connects first), and call RunScript, which uploads the script
 * over SFTP into a randomly named directory, runs it with bash and deletes it. Scripts report
 * machine-readable values by echoing marker lines of the form "marker key value", which
 * GetBrowserFields strips into a dictionary for AddBrowseColumn. The singleton Instance and the
 * shared SFTP timeout are the only static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Renci.SshNet;
using landetro.NSM.CustomProperties;
using Renci.SshNet.Common;
using System.Text.RegularExpressions;
using landetro.NSM.Checks;
using System.IO;
using landetro.NSM.Properties;

namespace landetro.NSM.Engine
{
	/** @addtogroup BaseEngine
	 *  @{ */

	/** @addtogroup SSH
	 *  @{ */
	public class SSH : BaseEngine
	{
		/// <summary>
		/// Single shared engine; the private constructor below keeps this the only instance.
		/// </summary>
		public static readonly SSH Instance = new SSH();
		/// <summary>
		/// Applied as OperationTimeout to every SftpClient created in this class; the SshClient
		/// instances do not set it.
		/// </summary>
		private static readonly TimeSpan timeOut = TimeSpan.FromMinutes(1);

		private SSH()
		{
		}

		/** This is a wrapper around the RunScript function, which does the common functions for all the scripts
		 * */
		Dictionary<String, String> executeScript(String script, String parameters, ICheckRunArguments args, CheckResult result)
		{
			// Collects the key/value pairs that the script echoes on marker lines. It stays empty
			// when the computer is unknown or the script emits no marker lines.
			Dictionary<String, String> browserFields = new Dictionary<String, String>();

			CustomCheckPropeties customCheckPropeties = args.AllProperties.CustomPropertiesObject as CustomCheckPropeties;
			ComputerInfoWrapper computerInfo = customCheckPropeties.GetComputerInfo(args.ComputerId);

			if (computerInfo == null)
			{
				result.SetEndMessage(false, this.ComputerNotFound + args.ComputerId.ToString());
				return browserFields;
			}

			// GetLinuxConnectionInfo connects once to validate credentials and rethrows on
			// failure, so an authentication error leaves this method as an exception rather than
			// as an end message.
			Renci.SshNet.ConnectionInfo connectionInfo = GetLinuxConnectionInfo(computerInfo);
			bool checkResult = true;
			String checkMessage = String.Empty;

			String result2;
			int retVal;
			RunScript(connectionInfo, script, parameters, out result2, out retVal);

			// Removes the marker lines from result2 by ref, so the end message shows only the
			// human-readable output while the values go into browserFields.
			GetBrowserFields(browserFields, ref result2);
			checkMessage = Ex.Translate("script exit code: ") + retVal + Environment.NewLine + Ex.Translate("script result: ") + Environment.NewLine + result2;
			// Exit status 0 is the only success; the scripts signal failure with exit 1.
			checkResult = retVal == 0;
			result.SetEndMessage(checkResult, checkMessage);
			return browserFields;
		}

		/// <summary>
		/// Like executeScript, but returns the raw output (marker lines kept, newlines converted)
		/// and leaves the end message to the caller. The one exception is an unknown computer: it
		/// sets a failure message and exitCode 1, so callers that stop on a nonzero code stop here
		/// too.
		/// </summary>
		String GetScriptTextResult(String script, String parameters, ICheckRunArguments args, CheckResult result, out int exitCode)
		{
			exitCode = 0;
			CustomCheckPropeties customCheckPropeties = args.AllProperties.CustomPropertiesObject as CustomCheckPropeties;
			ComputerInfoWrapper computerInfo = customCheckPropeties.GetComputerInfo(args.ComputerId);

			if (computerInfo == null)
			{
				result.SetEndMessage(false, this.ComputerNotFound + args.ComputerId.ToString());
				exitCode = 1;
				return String.Empty;
			}

			Renci.SshNet.ConnectionInfo connectionInfo = GetLinuxConnectionInfo(computerInfo);
			String result2;
			RunScript(connectionInfo, script, parameters, out result2, out exitCode);
			return result2;
		}

		public static String[] ReadRemoteFiles(ComputerInfoWrapper computerInfo, params String[] fileNames)
		{
			// Entries are added in the order of fileNames, so result[i] is the text of
			// fileNames[i]; callers index the array positionally.
			List<String> result = new List<String>();
			Renci.SshNet.ConnectionInfo connectionInfo = GetLinuxConnectionInfo(computerInfo);

			// One SFTP session serves all files; with no file names it still connects and returns
			// an empty array.
			using (SftpClient client = new SftpClient(connectionInfo))
			{
				client.OperationTimeout = timeOut;
				client.Connect();
				try
				{
					foreach (var remoteFileName in fileNames)
					{
						// Each file is read whole as text; an error opening any file propagates
						// out, and the finally below still disconnects.
						using (var streamReader = client.OpenText(remoteFileName))
						{
							result.Add(streamReader.ReadToEnd());
							streamReader.Close();
						}
					}
				}
				finally
				{
					client.Disconnect();
				}
			}
			return result.ToArray();
		}

        public void RunScript(Renci.SshNet.ConnectionInfo connectionInfo, string dosScript, String args, out string result, out int retunCode)
        {
            // Converts platform newlines to bare LF before upload, so bash does not see carriage
            // returns; on Windows "echo a\r\n" becomes "echo a\n", and where NewLine is already
            // "\n" this is a no-op.
            String constNewLine = new String('\n', 1);
            String dosScript2 = dosScript.Replace(Environment.NewLine, constNewLine);

            result = string.Empty;
            retunCode = int.MaxValue;
            // A random name with its dot removed, used as a relative directory path, so it is
            // created in the SFTP session's working directory and does not collide between
            // concurrent runs.
            String remoteFileName = System.IO.Path.GetRandomFileName();
            remoteFileName = "gfinsm_" + remoteFileName.Replace(".",String.Empty);
            using (SftpClient sc = new SftpClient(connectionInfo))
            {
				sc.OperationTimeout = timeOut;
                sc.Connect();
                if (!sc.Exists(remoteFileName))
                {
                    sc.CreateDirectory(remoteFileName);
                }
                
                String fileNameScript = remoteFileName + "/script.sh";
                // Removes any stale script of the same name so CreateText starts from an empty
                // file.
                if (sc.Exists(fileNameScript))
                {
                    sc.Delete(fileNameScript);
                }

                // ASCII encoding turns any non-ASCII character in the script into '?', so scripts
                // must stay ASCII.
                using (var stream = sc.CreateText(fileNameScript, Encoding.ASCII))
                {
                    stream.Write(dosScript2);
                    stream.Flush();
                    stream.Close();
                }

                try
                {
                    using (SshClient ssh = new SshClient(connectionInfo))
                    {
                        ssh.Connect();

                        SshCommand commandResult = Ex.ThrowException(ssh.RunCommand("chmod u+x " + fileNameScript));
                        // bash -s reads the script from standard input and takes {1} as positional
                        // parameters $1, $2 and so on. The args string is inserted into the
                        // command line as given, so callers must build any quoting themselves.
                        // Because bash runs the script, the #!/bin/sh line has no effect, and bash
                        // syntax such as [[ ]] and == works.
                        String commandTxt = "bash -s {1} < {0}";
                        commandTxt = String.Format(commandTxt, fileNameScript, args);
                        commandResult = Ex.ThrowException(ssh.RunCommand(commandTxt));
                        result = commandResult.Result;
                        // Converts LF back to the platform newline, which GetBrowserFields and the
                        // check methods split on.
                        result = result.Replace(constNewLine, Environment.NewLine);
                        retunCode = commandResult.ExitStatus;
                        ssh.Disconnect();
                    }
                }
                finally
                {
                    if (sc.Exists(fileNameScript))
                    {
                        sc.Delete(fileNameScript);
                    }
                    if (sc.Exists(remoteFileName))
                    {
                        sc.DeleteDirectory(remoteFileName);
                    }
                }
                // Reached only on success; on an exception the using block disposes the SFTP
                // client instead.
                sc.Disconnect();
            }
        }

		static void GetBrowserFields(Dictionary<string, string> browserFields, ref string scriptResult)
		{
			// Rebuilds the output without blank or marker lines and writes it back through the ref
			// parameter at the end.
			String scriptResult2 = String.Empty;
			// Splits on each newline character separately, so "\r\n" yields empty entries; these,
			// and any whitespace-only output lines, are dropped by the check below.
			String[] lines = scriptResult.Split(Environment.NewLine.ToCharArray());
			foreach (var l in lines)
			{
				if (String.IsNullOrWhiteSpace(l))
					continue;
				// A marker line is trimmed and split on single spaces, taking token 1 as key and
				// token 2 as value. For "<marker> usage 37" this gives browserFields["usage"] =
				// "37". A repeated key overwrites the earlier value.
				if (l.Contains("86EFB927-9657-44D5-A01B-2F6945918C36"))
				{
					String[] splitted = l.Trim().Split(' ');
					browserFields[splitted[1]] = splitted[2];
					continue;
				}
				// Adds a separator only once text has been collected, so the result has no leading
				// or trailing newline.
				if (!String.IsNullOrWhiteSpace(scriptResult2))
				{
					scriptResult2 += Environment.NewLine;
				}
				scriptResult2 += l;
			}
			scriptResult = scriptResult2;
		}

		static String QuoteShellArgument(String value)
		{
			// Wraps the value in single quotes and replaces each embedded quote with '\'' (close
			// quote, escaped quote, reopen). For example it's becomes 'it'\''s', and null becomes
			// ''.
			return "'" + (value ?? String.Empty).Replace("'", "'\\''") + "'";
		}

		static Renci.SshNet.ConnectionInfo GetLinuxConnectionInfo(ComputerInfoWrapper computerInfo)
		{
			// Authentication is chosen by SSHPrivateKey: if it is non-blank, key authentication is
			// used with SSHUser; otherwise password authentication is used with UserName. Either
			// way the connection is opened and closed once, so the caller gets a ConnectionInfo
			// that has just worked, or an exception.
			String linuxHost = computerInfo.Name;

			String username = computerInfo.UserName;
			String password = computerInfo.Password;

			String sshUser = computerInfo.SSHUser;
			String rsaPrivateKey = computerInfo.SSHPrivateKey;
			String rsaPasshrase = computerInfo.SSHKeyPassphrase;

			if (!String.IsNullOrWhiteSpace(rsaPrivateKey))
			{
				NSMLog.LogInfo("Trying PrivateKeyAuthentificationMethod");
				// SSHPrivateKey is a path on the local machine; the key file is read fully into
				// memory for the key authentication method.
				byte[] bs = File.ReadAllBytes(rsaPrivateKey);
				MemoryStream stream = new MemoryStream(bs);
				AuthenticationMethod privateKeyMethod = SSHEx.GetPrivateKeyAuthentificationMethod(sshUser, stream, rsaPasshrase);
				var connectionInfo = new Renci.SshNet.ConnectionInfo(linuxHost, sshUser, privateKeyMethod);
				try
				{
					using (var ssh = new SshClient(connectionInfo))
					{
						ssh.Connect();
						ssh.Disconnect();
					}

					return connectionInfo;
				}
				catch
				{
					NSMLog.LogInfo("PrivateKeyAuthentificationMethod failed");
					throw;
				}
			}
			else
			{
				NSMLog.LogInfo("Trying PasswordAuthenticationMethod");


				var connectionMethod = new PasswordAuthenticationMethod(username, password);
				try
				{
					var connectionInfo = new Renci.SshNet.ConnectionInfo(linuxHost, username, connectionMethod);
					using (var ssh = new SshClient(connectionInfo))
					{
						ssh.Connect();
						ssh.Disconnect();
					}
					return connectionInfo;
				}
				catch
				{
					NSMLog.LogError("PasswordAuthenticationMethod failed");
					throw;
				}
			}
		}

		public void GenericSSHScript(ICheckRunArguments args, CheckResult result)
		{
			GenericSSHScript_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as GenericSSHScript_CustomProperties;

			// The script is a local file whose text is uploaded and run remotely.
			String filename = customProperties.ScriptFile;
			String parameter = customProperties.Parameters;

			// A missing local script file fails the check without contacting the remote computer.
			if (!File.Exists(filename))
			{
				result.SetEndMessage(false, String.Format(Ex.Translate("File not found: {0}"), filename));
				return;
			}
			if (parameter != null)
			{
				// Joins multi-line parameters with spaces so they fit on the single bash command
				// line.
				parameter = parameter.Replace(Environment.NewLine, " ");
			}

			String script = File.ReadAllText(filename);
			
			executeScript(script, parameter, args, result);
		}

		/** check for existence */
		public void LinuxFileExistence(ICheckRunArguments args, CheckResult result)
		{
			LinuxFileExistence_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxFileExistence_CustomProperties;

			// A blank file name fails before any connection is made.
			if (String.IsNullOrWhiteSpace(customProperties.FileName))
			{
				result.SetEndMessage(false, Ex.Translate("File name is empty."));
				return;
			}
			
			// The script takes <filename> <exists|notexists|contains> [text] and always echoes
			// "exist 1" or "exist 0" on a marker line. In contains mode, awk compares lowercased
			// lines, so the text search is case-insensitive.
			String script = Ex.LoadSshScript(@"#!/bin/sh

echo ""This Parameter Count is: 	[$#]""
echo ""All Parameters:		[$@]""

if [ $# -lt 2 ] ; then
    echo ""Too few arguments""
    echo ""Usage: <filename> <exists|notexists|contains> [<text_to_search>]""
    exit 1
fi

if [ -f ""$1"" ] ; then
    echo ""86EFB927-9657-44D5-A01B-2F6945918C36 exist 1""
else
    echo ""86EFB927-9657-44D5-A01B-2F6945918C36 exist 0""
fi

if [ $2 == ""exists"" ] ; then
    if [ -f ""$1"" ] ; then
	echo ""$1 file exists""
    exit 0
    else
        echo ""$1 file does not exist""        
        exit 1
    fi
fi

if [ $2 == ""notexists"" ] ; then
    if [ -f ""$1"" ] ; then
	    echo ""$1 file exists""
        exit 1
    else
	    echo ""$1 file does not exist""
        exit 0
    fi
fi

if [ $2 == ""contains"" ] ; then
    if [ -f ""$1"" ] ; then
	FOUND=`cat ""$1"" | awk 'index(tolower($0),tolower(""'""$3""'""))!=0 { print ""Y"" ; }'`
	if [[ -n $FOUND ]] ; then
        echo ""File $1 contains [$3]""
        exit 0
	else
	    echo ""File $1 does not contain [$3]""	    
        exit 1
	fi
    else
        echo ""$1 file does not exist""
	    exit 1
    fi
fi
", "FileExistence");
			// Arguments are appended in the order the script reads them as $1, $2, $3.
			String parameters = String.Empty;
			parameters = SSHEx.AddStrParameters(parameters,customProperties.FileName);
			// Exists with MustContainsString selects contains mode and sends StringInFile as the
			// third argument. Exists without it sends exists, and any other existence type sends
			// notexists and ignores StringInFile.
			if (customProperties.FileExistence_Types == FileExistence_Types.Exists)
			{
				if (customProperties.MustContainsString)
				{
					parameters = SSHEx.AddStrParameters(parameters,"contains");
					parameters = SSHEx.AddStrParameters(parameters,customProperties.StringInFile);
				}
				else
				{
					parameters = SSHEx.AddStrParameters(parameters,"exists");
				}

			}
			else
			{
				parameters = SSHEx.AddStrParameters(parameters,"notexists");
			}
			
			Dictionary<String, String> browserFields = executeScript(script, parameters, args, result);
			// Publishes the script's "exist" marker value as a Byte column with default 0.
			result.AddBrowseColumn<Byte>("check exist", "exist", 0, browserFields);
		}

		public void LinuxCPUUsage(ICheckRunArguments args, CheckResult result)
		{
			LinuxCPUUsage_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxCPUUsage_CustomProperties;

			// Accepts 1 to 100 only; for example 0 or 150 fails before any connection.
			if (customProperties.MaxUsage <= 0 || customProperties.MaxUsage > 100)
			{
				result.SetEndMessage(false, String.Format(Ex.Translate("invalid value: CPU usage percent: {0}%"), customProperties.MaxUsage));
				return;
			}
			String parameters = String.Empty;

			// vmstat samples twice, two seconds apart. awk uses the header row (NR 2) to map the
			// us/sy/id/wa column names and reads the second sample (NR 4). Load is
			// (us+sy+wa)/(us+sy+wa+id)*100 with bc at scale 2, and the fraction is cut off: us 10,
			// sy 5, wa 5, id 80 gives .20*100 = 20. The script exits 0 when load is at or below
			// the maximum.
			String script = Ex.LoadSshScript(@"#!/bin/sh

echo ""This Parameter Count is: 	[$#]""
echo ""All Parameters:		[$@]""
            
if [ $# -lt 1 ] ; then
    echo ""Too few arguments""
    echo ""Usage: <max_load>""
    exit 1
fi
            
MAX=$1;
#LOAD1= us sy id wa
LOAD1=`vmstat 2 2 | awk '  { 
    if (NR==2) {
	c1=$13 
	c2=$14
	c3=$15
	c4=$16
    }

    if (NR==4) {
	val[c1]=$13 	
	val[c2]=$14 	
	val[c3]=$15 	
	val[c4]=$16 	

	print val[""us""] "" "" val[""sy""] "" "" val[""id""] "" "" val[""wa""]
    }
}'`

set -- $LOAD1
L1USER=$1
if [ -z ""$L1USER"" ] ; then
    L1WAIT=0
fi

L1SYS=$2
if [ -z ""$L1SY"" ] ; then
    L1SY=0
fi

L1IDLE=$3
if [ -z ""$L1IDLE"" ] ; then
    L1IDLE=0
fi

L1WAIT=$4
if [ -z ""$L1WAIT"" ] ; then
    L1WAIT=0
fi

    NUMR=`expr $L1USER + $L1SYS + $L1WAIT`
    NUMT=`expr $NUMR + $L1IDLE`
            
    LOAD=$(echo ""scale=2; (($NUMR / $NUMT) * 100)"" | bc)
    LOAD=`echo $LOAD | awk '{split($0,NUM,""."") ;  print(NUM[1]) ; }'`
    echo ""CPU usage currently is [$LOAD%]""

echo ""86EFB927-9657-44D5-A01B-2F6945918C36 usage $LOAD""

    if [ $LOAD -le $MAX ] ; then
        exit 0
    else
        exit 1
    fi
", "CpuUsage");
			parameters = SSHEx.AddStrParameters(parameters,customProperties.MaxUsage.ToString());

			Dictionary<String, String> browserFields = executeScript(script, parameters, args, result);
			// Publishes the script's "usage" value as an unsigned 32-bit column.
			result.AddBrowseColumn<UInt32>("check cpu usage", "usage", 0, browserFields);
		}

		public void LinuxDirectorySize(ICheckRunArguments args, CheckResult result)
		{
			LinuxDirectorySize_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxDirectorySize_CustomProperties;
			String parameters = String.Empty;

			// du -s reports the directory size in kilobytes, which the script compares with the
			// limit in $2. A size equal to the limit fails, because the test is -ge.
			String script = Ex.LoadSshScript(@"#!/bin/sh

echo ""This Parameter Count is: 	[$#]""
echo ""All Parameters:		[$@]""

if [ $# -lt 2 ] ; then
    echo ""Too few arguments""
    echo ""Usage: <directory> <max_size>""
    exit 1
fi

if [ -d ""$1"" ]; then

    SIZE=`du -s ""$1"" | awk '{ print $1; }'`

echo ""86EFB927-9657-44D5-A01B-2F6945918C36 size $SIZE""
    if [ $SIZE -ge $2 ] ; then
        echo ""Directory size is exceeding the limit""
        echo ""Directory size=[$SIZE KB], limit=[$2 KB]""
        exit 1
    else
        echo ""Directory size is below maximum""
        echo ""Directory size=[$SIZE KB], limit=[$2 KB]""
        exit 0
    fi
else
    echo ""$1 is not a directory""
    exit 1
fi 
", "DirectorySize");
			parameters = SSHEx.AddStrParameters(parameters,customProperties.FolderName);
			// Converts the configured size to kilobytes: value times the unit's multiplier,
			// divided by the KB multiplier, using integer division that drops any remainder.
			UInt64 multi = Ex.GetMultiplier(customProperties.UMType);
			UInt64 sizeBytes = (UInt64)multi * (UInt64)customProperties.SizeValue;
			UInt64 sizeKB = sizeBytes / Ex.GetMultiplier(UMTypes.KB);
			parameters = SSHEx.AddStrParameters(parameters,sizeKB.ToString());

			Dictionary<String, String> browserFields = executeScript(script, parameters, args, result);

			// Multiply in Kb to get Bytes
			try
			{
				// The script reports kilobytes; multiplying by 1024 stores bytes for the browse
				// column. A non-numeric value throws in Convert.ToUInt64, is logged, and leaves
				// the original string in place.
				if (browserFields.ContainsKey("size"))
				{
					UInt64 size = Convert.ToUInt64(browserFields["size"]);
					size *= 1024;
					browserFields["size"] = size.ToString();
				}
			}
			catch (Exception e)
			{
				NSMLog.LogException(e);
			}
			result.AddBrowseColumn<UInt64>("check size", "size", 0, browserFields);
		}

		public void LinuxFileSize(ICheckRunArguments args, CheckResult result)
		{
			LinuxFileSize_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxFileSize_CustomProperties;
			String parameters = String.Empty;

			// ls -l field 5 is the size in bytes; int($5/1024) truncates, so 3000 bytes reports 2
			// KB. Only a size strictly below the limit passes.
			String script = Ex.LoadSshScript(@"#!/bin/sh

echo ""This Parameter Count is: 	[$#]""
echo ""All Parameters:		[$@]""

if [ $# -lt 2 ] ; then
    echo ""Too few arguments""
    echo ""Usage: <filename> <max_size>""
    exit 1
fi

if [ -f ""$1"" ] ; then
    SIZE=`ls -l ""$1"" | awk '{ print int($5 / 1024) }'`
    MAXSIZE=$2
    echo  ""File size=[$SIZE KB], limit=[$2 KB]""

echo ""86EFB927-9657-44D5-A01B-2F6945918C36 size $SIZE""

    if [[ $SIZE -lt $MAXSIZE ]]; then
	    echo ""File size is below maximum""
        exit 0
    else
	    echo ""File size is exceeding the limit""
        exit 1
    fi
else
    echo ""File does not exist""
    exit 1
fi
", "FileSize");
			// Same unit conversion as LinuxDirectorySize. The file name must be appended before
			// the size to match $1 and $2.
			UInt64 multi = Ex.GetMultiplier(customProperties.UMType);
			UInt64 sizeBytes = (UInt64)multi * (UInt64)customProperties.SizeValue;
			UInt64 sizeKB = sizeBytes / Ex.GetMultiplier(UMTypes.KB);
			parameters = SSHEx.AddStrParameters(parameters,customProperties.FileName);
			parameters = SSHEx.AddStrParameters(parameters,sizeKB.ToString());

			Dictionary<String, String> browserFields = executeScript(script, parameters, args, result);

			// Multiply in Kb to get Bytes
			try
			{
				// Converts the reported kilobytes back to bytes, as in LinuxDirectorySize, and
				// logs any conversion failure.
				if (browserFields.ContainsKey("size"))
				{
					UInt64 size = Convert.ToUInt64(browserFields["size"]);
					size *= 1024;
					browserFields["size"] = size.ToString();
				}
			}
			catch (Exception e)
			{
				NSMLog.LogException(e);
			}
			result.AddBrowseColumn<UInt64>("check size", "size", 0, browserFields);
		}

		public void LinuxPrinterAvailability(ICheckRunArguments args, CheckResult result)
		{
			LinuxPrinterAvailability_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxPrinterAvailability_CustomProperties;

			if (String.IsNullOrWhiteSpace(customProperties.PrinterName))
			{
				result.SetEndMessage(false, Ex.Translate("Printer name is empty."));
				return;
			}

			// Reads the CUPS configuration directly over SFTP instead of running a script.
			ComputerInfoWrapper computerInfo = customProperties.GetComputerInfo(args.ComputerId);

			if (computerInfo == null)
			{
				result.SetEndMessage(false, this.ComputerNotFound + args.ComputerId.ToString());
				return;
			}

			bool res = true;
			String checkMessage = "";

			try
			{
				String[] content2 = ReadRemoteFiles(computerInfo
					, "/etc/cups/printers.conf");
				String content = content2[0];
				// Starts as not found; the loop below switches to found on a match, and later
				// lines never switch it back.
				checkMessage = String.Format(Ex.Translate("Printer {0} not found."), customProperties.PrinterName);
				res = false;

				String filtered = String.Empty;

				String[] lines = content.Split(Environment.NewLine.ToCharArray());
				foreach (var l2 in lines)
				{
					// Only lines that begin exactly with the tag, with no leading whitespace, are
					// considered; each one is collected for the printer list in the message.
					if (l2.StartsWith("<Printer") || l2.StartsWith("<DefaultPrinter"))
					{
						if (!String.IsNullOrWhiteSpace(filtered))
						{
							filtered += Environment.NewLine;
						}
						filtered += l2;
						String t2 = l2;
						// Strips the tag and '>' to leave the name, so "<Printer office>" becomes
						// "office". The comparison with the trimmed configured name is exact and
						// case-sensitive.
						t2 = t2.Replace("<Printer ", String.Empty);
						t2 = t2.Replace("<DefaultPrinter ", String.Empty);
						t2 = t2.Replace(">", String.Empty);
						if (t2 == customProperties.PrinterName.Trim())
						{
							res = true;
							checkMessage = String.Format(Ex.Translate("Printer {0} found."), customProperties.PrinterName);
						}
					}
				}
				checkMessage = checkMessage + Environment.NewLine + "Printers:" + Environment.NewLine;
				checkMessage += filtered;
			}
			catch (Exception e)
			{
				res = false;
				checkMessage = e.Message;

				result.SetErrorOcurred(e.Message);
			}
			result.SetEndMessage(res, checkMessage);
		}

		public void XLinuxPrinterAvailability(ICheckRunArguments args, CheckResult result)
		{
			LinuxPrinterAvailability_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxPrinterAvailability_CustomProperties;
			String parameters = String.Empty;

			if (String.IsNullOrWhiteSpace(customProperties.PrinterName))
			{
				result.SetEndMessage(false, Ex.Translate("Printer name is empty."));
				return;
			}
			// Takes the names from printers.conf and falls back to the first '|' field of
			// non-comment /etc/printcap lines. It walks the positional parameters with ${!i} and
			// exits 0 if one equals the name. No marker lines are echoed.
			String script = Ex.LoadSshScript(@"#!/bin/sh

echo ""Currently running $0 script""
echo ""This Parameter Count is: 	[$#]""
echo ""All Parameters:		[$@]""

if [ $# -lt 1 ] ; then
    echo ""Too few arguments""
    echo ""Usage: <printer>""
    exit 1
fi

PRNAME=$1

if [ -r ""/etc/cups/printers.conf"" ] ; then
    PRINTERS=`cat /etc/cups/printers.conf | awk ' {if (($1 == ""'""<Printer""'"") || ($1 == ""'""<DefaultPrinter""'"")) {print substr($2,0,length($2)-1); print ""\n""} ; }'`
fi

if [[ -z $PRINTERS ]] ; then
    if [ -r ""/etc/printcap"" ] ; then
	PRINTERS=`cat /etc/printcap | awk ' {sub(/^[ \t]+/,"""", $0); if (substr($0,0,1) != ""'""#""'"") {split($0,PRNAME,""'""|""'""); print PRNAME[1]}; }'`
    fi
fi

if [[ -n $PRINTERS ]] ; then
    set -- $PRINTERS
    i=1
    while [[ -n ${!i} ]]
    do
	if [ ${!i} == $PRNAME ] ; then	
	    RESULT=""TRUE"" 
	fi
	i=`expr $i + 1`
    done
fi

if [[ -n $RESULT ]] ; then
    exit 0
else
    exit 1
fi
", "PrinterAvailability");
			parameters = SSHEx.AddStrParameters(parameters,customProperties.PrinterName);

			executeScript(script, parameters, args, result); // we don't need the dict, because we don't want to browse
		}

		public void LinuxProcessRunning(ICheckRunArguments args, CheckResult result)
		{
			LinuxProcessRunning_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxProcessRunning_CustomProperties;
			String parameters = String.Empty;

			if (String.IsNullOrWhiteSpace(customProperties.ProcessName))
			{
				result.SetEndMessage(false, Ex.Translate("Process name is empty."));
				return;
			}
			// ps -C prints a header line first, so a second line (NR 2) means at least one process
			// with that command name exists; the script exits 0 in that case.
			String script = Ex.LoadSshScript(@"#!/bin/sh

echo ""This Parameter Count is: 	[$#]""
echo ""All Parameters:		[$@]""

if [ $# -lt 1 ] ; then
    echo ""Too few arguments""
    echo ""Usage: <process name>""
    exit 1
fi

PR=`ps -C ""$1"" | awk '  { 
    if (NR==2) {
	print ""1""
    }
}'`

if [ ""$PR"" == ""1"" ]; then
    echo ""Process '$1' is running""
    exit 0
else
    echo ""Process '$1' is not running""
    exit 1
fi
", "ProcessRunning");
			parameters = SSHEx.AddStrParameters(parameters,customProperties.ProcessName);

			executeScript(script, parameters, args, result); // we don't need the dict, because we don't want to browse
		}

		public void LinuxUserAndGroupMembership(ICheckRunArguments args, CheckResult result)
		{
			LinuxUserAndGroupMembership_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxUserAndGroupMembership_CustomProperties;

			ComputerInfoWrapper computerInfo = customProperties.GetComputerInfo(args.ComputerId);

			if (computerInfo == null)
			{
				result.SetEndMessage(false, this.ComputerNotFound + args.ComputerId.ToString());
				return;
			}
			String group = customProperties.Group;
			Dictionary<String, object> allowedMembers = new Dictionary<string, object>();
			// AllowedMembers is comma-separated; names are trimmed, blanks skipped and duplicates
			// collapsed, with the dictionary used as a set.
			foreach (var a1 in customProperties.AllowedMembers.Split(','))
			{
				String a = a1;
				if (String.IsNullOrWhiteSpace(a))
					continue;
				allowedMembers[a.Trim()] = null;
			}
			// Both files come from one SFTP session: index 0 is /etc/group and index 1 is
			// /etc/passwd.
			String[] content2 = ReadRemoteFiles(computerInfo
				, "/etc/group"
				, "/etc/passwd");
			char newline = '\n';
			String[] groupDb = content2[0].Split(newline);
			String[] passwdDb = content2[1].Split(newline);
			bool checkResult = true;

			String groupId = String.Empty;
			String[] groupMembers = new String[0];
			// /etc/group lines are name:password:GID:members. The first line whose name matches
			// exactly gives the GID and the comma-separated member list.
			foreach (var g in groupDb)
			{
				String[] gfields = g.Split(':');
				String name = gfields[0];
				if (String.Compare(name, group, StringComparison.InvariantCulture) != 0)
				{
					continue;
				}

				groupId = gfields[2].Trim();
				if (gfields.Length > 3)
				{
					groupMembers = gfields[3].Trim().Split(',');
				}
				break;
			}

			// An empty groupId means no matching group line was found.
			if (String.IsNullOrWhiteSpace(groupId))
			{
				result.SetEndMessage(false, String.Format(Ex.Translate("Group not foud: {0}"), group));
				return;
			}
			String checkMessage = String.Empty;


			// /etc/passwd lines are name:password:UID:GID, so field 3 is the primary GID. An
			// allowed user counts as in the group if that GID equals the group's GID or the user
			// is in the group's member list.
			foreach (var u in passwdDb)
			{
				String[] ufields = u.Split(':');
				string name = ufields[0].Trim();
				String uid = "not found"; // GID from passwd database (canonical databse for primary groups)
				if (ufields.Length > 3)
				{
					uid = ufields[3].Trim();
				}

				if (!allowedMembers.ContainsKey(name))
				{
					continue;
				}
				if (uid != groupId && !groupMembers.Contains(name))
				{
					continue;
				}

				// Whatever remains in allowedMembers after the loop is absent from passwd or not
				// in the group, and makes the check fail.
				allowedMembers.Remove(name); // user found in both source
			}


			if (allowedMembers.Count != 0)
			{
				checkResult = false;
				String buildMessage = String.Empty;
				foreach (var mbr in allowedMembers.Keys)
				{
					String name = mbr;
					if (!String.IsNullOrWhiteSpace(buildMessage))
					{
						buildMessage += ", ";
					}
					buildMessage += name;
				}
				// With no leftovers the check passes with an empty message; otherwise the leftover
				// names are listed, joined by ", ".
				checkMessage = String.Format(Ex.Translate("User(s) not found or not in group: ")) + buildMessage;
			}

			result.SetEndMessage(checkResult, checkMessage);
		}

		public void LinuxDiskPartition(ICheckRunArguments args, CheckResult result)
		{
			LinuxDiskPartition_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxDiskPartition_CustomProperties;


			ComputerInfoWrapper computerInfo = customProperties.GetComputerInfo(args.ComputerId);

			if (computerInfo == null)
			{
				result.SetEndMessage(false, this.ComputerNotFound + args.ComputerId.ToString());
				return;
			}
			String partName = customProperties.PartitionName;
			bool checkResult = false;

			String checkMessage;
			checkMessage = Ex.Translate("Partiton not found: ")+ partName;
			try
			{
				// /proc/partitions is read as a plain file over SFTP.
				String[] content2 = ReadRemoteFiles(computerInfo
					, "/proc/partitions");
				char newline = '\n';
				String[] procPartitions = content2[0].Split(newline);
				foreach (var l in procPartitions)
				{
					// Substring match on any line, so a name like "sda" also matches lines for
					// "sda1".
					if (l.Contains(partName))
					{
						checkResult = true;
						checkMessage = Ex.Translate("Partiton found: ") + partName;
						break;
					}
				}
			}
			catch (Exception e)
			{
				checkResult = false;
				checkMessage = e.Message;
				result.SetErrorOcurred(e.Message);

				NSMLog.LogException(e);
			}
			result.SetEndMessage(checkResult, checkMessage);
		}


		public void LinuxDiskSpace(ICheckRunArguments args, CheckResult result)
		{
			LinuxDiskSpace_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxDiskSpace_CustomProperties;
			String parameters = String.Empty;

			// df -T is printed without its header through an unquoted echo, which collapses all
			// whitespace and newlines into single spaces. The C# code therefore sees one flat
			// token list.
			String script = Ex.LoadSshScript(@"#!/bin/sh
DISKS=`df -T | awk ' NR!=1 { print $0; }'`

if [[ -z $DISKS ]]; then
    echo ""Unable to get disk information""
    exit 1
fi

echo $DISKS
exit 0
", "DiskSpace");


			// Converts the configured threshold to kilobytes, as df reports in 1K blocks.
			UInt64 multi = Ex.GetMultiplier(customProperties.UMType);
			UInt64 sizeBytes = ((UInt64)multi) * ((UInt64)customProperties.Value);
			UInt64 sizeKB = sizeBytes / Ex.GetMultiplier(UMTypes.KB);

			int retVal;
			String scriptResult = this.GetScriptTextResult(script, parameters, args, result, out retVal);
			// A nonzero code covers both a script failure and GetScriptTextResult's
			// unknown-computer path.
			if (retVal != 0)
			{
				result.SetEndMessage(false, scriptResult);
				return;
			}
			Boolean success = true;
			String message = String.Empty;
			String searchDisk = "/dev/"+customProperties.Disk;
			String[] diskList = scriptResult.Split(' ');
			// After the device token, df -T gives type, size, used and available at offsets 1 to
			// 4. For example "/dev/sda1 ext4 1000 400 600 40% /" gives size 1000, used 400 and
			// free 600.
			for (int j=0; j<diskList.Length; j++)
			{
				if (String.Compare(diskList[j], searchDisk, StringComparison.InvariantCulture) != 0)
                    		{
					continue;
                    		}
				UInt64 disk_size = Convert.ToUInt64(diskList[j+2]);
                        	UInt64 disk_used = Convert.ToUInt64(diskList[j+3]);
                        	UInt64 disk_free = Convert.ToUInt64(diskList[j+4]);

				message = String.Format(Ex.Translate("Disk {0} :Size: {1} KB, Used: {2} KB, Free: {3} KB "), customProperties.Disk,disk_size,disk_used,disk_free);
					
				// DontUseMore passes when used is at most the threshold; the other type passes
				// when free is at least the threshold.
				if (customProperties.CheckType == DiskSpace_CheckTypes.DontUseMore)
				{
					if (!(disk_used > sizeKB))
					{
						success = true;
					}
					else
					{success = false;}
				}
				else
				{
					if (!(disk_free < sizeKB))
					{
						success = true;
					}
					else
					{success = false;}
				}
				result.AddBrowseColumn("check drive", customProperties.Disk);
				// The sizes are kilobytes; multiplying by 1024 publishes bytes.
				result.AddBrowseColumn("check size", disk_size*1024);
				result.AddBrowseColumn("check used space", disk_used*1024);
				result.AddBrowseColumn("check free space", disk_free*1024);
				result.SetEndMessage(success, message);

				// Only the first matching device is evaluated.
				return;
            		}

			result.SetEndMessage(false, String.Format(Ex.Translate("Partition {0} does not exist"), searchDisk));
		}

		public void LinuxDaemonCheck(ICheckRunArguments args, CheckResult result)
		{
			LinuxDaemonCheck_CustomProperties customProperties = args.AllProperties.CustomPropertiesObject as LinuxDaemonCheck_CustomProperties;
			String parameters = String.Empty;

			DaemonStatusTypes status = customProperties.Status;
			
			String script = Ex.LoadSshScript(@"#!/bin/sh
echo `/etc/init.d/{0} status`
exit 0
", "DaemonCheck");
			// The daemon name is quoted for the shell and substituted for {0} in the script text.
			script = String.Format(script, QuoteShellArgument(customProperties.DaemonName));

			int exitCode;
			bool checkResult = true;
			String checkMessage = String.Empty;

			bool isRunning = false;

			try
			{
				String result2 = this.GetScriptTextResult(script, parameters, args, result, out exitCode);

				String outMsg = String.Format("service {0} status", customProperties.DaemonName);
				// When the init.d output contains the text "service <name> status", the status is
				// queried again with the service command and that output is used instead.
				if (result2.Contains(outMsg))
				{
					script = Ex.LoadSshScript(@"#!/bin/sh
echo `service {0} status`
exit 0
", "DaemonCheck2");
					script = String.Format(script, QuoteShellArgument(customProperties.DaemonName));
					result2 = this.GetScriptTextResult(script, parameters, args, result, out exitCode);
					// A status counts as running only if it contains "running" but not "not
					// running": "x is running" is true and "x is not running" is false.
					isRunning = result2.Contains("running") && !result2.Contains("not running");
					checkMessage = result2;
				}
				else
				{
					isRunning = result2.Contains("running") && !result2.Contains("not running");
					checkMessage = result2;
				}
				// Both scripts end with exit 0, so GetScriptTextResult's unknown-computer path,
				// which sets 1, is one way to reach this failure.
				if (exitCode != 0)
				{
					result.SetEndMessage(false, result2);
					return;
				}
			}
			catch (Exception e)
			{
				// Only errors mentioning "No such file or directory" are treated as a missing
				// daemon; every other exception is rethrown.
				if (!e.Message.Contains("No such file or directory"))
				{
					throw;
				}
				isRunning = false;
				checkMessage = String.Format(Ex.Translate("daemon {0} not found"), customProperties.DaemonName);
				result.SetErrorOcurred(e.Message);
			}


			// Passes when the observed state matches the wanted one: running passes unless
			// IsStopped is wanted, and not running passes only when IsStopped is wanted.
			if (isRunning)
			{
				if (status == DaemonStatusTypes.IsStopped)
				{
					checkResult = false;
				}
				else
				{
					checkResult = true;
				}
			}
			else
			{
				if (status == DaemonStatusTypes.IsStopped)
				{
					checkResult = true;
				}
				else
				{
					checkResult = false;
				}
			}


			result.SetEndMessage(checkResult, checkMessage);
		}
	}
	/** @} */ // end of SSH
	/** @} */ // end of BaseEngine
}
