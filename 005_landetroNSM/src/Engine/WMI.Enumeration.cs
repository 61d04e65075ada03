using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Permissions;
using landetro.NSM.Interfaces;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace landetro.NSM.Engine
{
	public partial class WMI
	{
		public static int ONE_SEC = 1000;
		public static int ONE_MIN = 60 * ONE_SEC;

		private static WMI __instance = null;

		private static string ExecuteVBScript(string host, string user, string password, ConnectionOptions connectionOptions, string vbModule, string functionToRun, string commandArs)
		{
			// Memorizzo il risultato in un file e lo rileggo per resistuirlo 
			// dato che la cmd.exe non restituisce l'output.  

			// Random file name to be used for temporary files
			string rdir = System.IO.Path.GetRandomFileName();
			rdir = "GFINSM_" + rdir.Replace(".", string.Empty);

			// Random file name to be used for temporary files
			string vbsScriptName = System.IO.Path.GetRandomFileName();
			vbsScriptName = vbsScriptName.Replace(".", string.Empty) + ".vbs";

			string vbsScriptContent = @"
Option Explicit
LoadAndRun_{3}()

Function LoadAndRun_{3}()
Dim fsObj , vbsFile , module, result

	Set fsObj = CreateObject(""Scripting.FileSystemObject"")
	Set vbsFile = fsObj.OpenTextFile(""{0}"", 1, False)
	module = vbsFile.ReadAll
	vbsFile.Close

	Set vbsFile = Nothing
	Set fsObj = Nothing

	ExecuteGlobal module

on error resume next
    result = {1}({2})

    If Err <> 0 Then
         WScript.Echo Err.Description
    else
        WScript.Echo result
        WScript.Echo ""{3}"" ' OK MARKER
    End If
End Function 
";
			// support for unc path
			string output = string.Empty;
			string tempFolder = @"C:\";
			DirectoryInfo tempParentDi = null;

			if (Ex.IsCurrentHost(host))
			{		
				try
				{
					DirectoryInfo di = new DirectoryInfo(tempFolder);
					tempParentDi = di.CreateSubdirectory(rdir);
					string outFilePath = Path.Combine(tempParentDi.FullName, vbsScriptName);

					string vbModuleFilePath = Path.Combine(tempParentDi.FullName, Path.GetFileName(vbModule));

					vbsScriptContent = string.Format(vbsScriptContent, vbModuleFilePath, functionToRun, commandArs, OK_MARKER);

					string fileToCopy = vbModuleFilePath;
					using (StreamWriter outFile = File.CreateText(outFilePath))
					{
						outFile.Write(vbsScriptContent);
						outFile.Flush();
						outFile.Close();
					}
					File.Copy(vbModule, fileToCopy, true);
					File.SetAttributes(fileToCopy, System.IO.FileAttributes.Normal);
						
					// /nologo to remove the logo text
					ProcessStartInfo startInfo = new ProcessStartInfo();
					startInfo.FileName = "cscript";
					startInfo.Arguments = String.Format(" /nologo \"{0}\"", outFilePath);
					startInfo.WindowStyle = ProcessWindowStyle.Hidden;
					startInfo.UseShellExecute = false;
					startInfo.RedirectStandardOutput = true;
					startInfo.CreateNoWindow = true;
					Process process = new Process();
					process.StartInfo = startInfo;

					process.Start();
					output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
				}	
				finally
				{
					try
					{
						if (tempParentDi != null && tempParentDi.Exists)
						{
							tempParentDi.Delete(true);
						}
					}
					catch { }
				}
			}	
			else
			{		
				Ex.TraceWnd("VBScript remote: ");

				string outFile = String.Empty;
				string outFileName = Path.GetRandomFileName();
				outFileName = outFileName.Replace(".", string.Empty) + ".txt";

				Ex.TraceWnd("VBScript outFileName: {0}", outFileName);

				tempFolder = string.Format(@"\\{0}\{1}", host, "C$");

				using (ConnectToFolderManager2 cfm2 = new ConnectToFolderManager2())
				{
					cfm2.ConnectToFolder(tempFolder, user, password);
					try
					{
						Ex.TraceWnd("VBScript ConnectToFolder exit");

						DirectoryInfo di = new DirectoryInfo(tempFolder);
						Ex.TraceWnd("VBScript create CreateSubdirectory");

						tempParentDi = di.CreateSubdirectory(rdir);

						string outFilePath = Path.Combine(tempParentDi.FullName, vbsScriptName);
						
						string lastSubDir4Path4Cmd = Path.Combine(@"C:\", rdir, Path.GetFileName(vbModule));
						string aVBScriptPath4File = Path.Combine(@"C:\", rdir, Path.GetFileName(vbsScriptName));
						string aVBScriptPath4Path = Path.Combine(tempParentDi.FullName, Path.GetFileName(vbModule));

						string fileToCopy = Path.Combine(tempParentDi.FullName, Path.GetFileName(vbModule));
						vbsScriptContent = string.Format(vbsScriptContent, lastSubDir4Path4Cmd, functionToRun, commandArs, OK_MARKER);
						Ex.TraceWnd("VBScript  File.CreateText({0})", outFilePath);
						
						using (StreamWriter outFileSW = File.CreateText(outFilePath))
						{
							outFileSW.Write(vbsScriptContent);
							outFileSW.Flush();
							outFileSW.Close();
						}
						Ex.TraceWnd("VBScript File created");

						File.SetAttributes(outFilePath, FileAttributes.Normal);

						Ex.TraceWnd("VBScript File.Copy('{0}', '{1}')", vbModule, aVBScriptPath4Path);
						File.Copy(vbModule, aVBScriptPath4Path, true);

						Ex.TraceWnd("VBScript File.SetAttributes");
						File.SetAttributes(aVBScriptPath4Path, System.IO.FileAttributes.Normal);

						outFile = Path.Combine(@"C:\", rdir, outFileName);

						string cmd = string.Format(@"cmd.exe /c cscript /nologo ""{0}"" >> {1}", aVBScriptPath4File, outFile);
						RunProcessAndWait(host, connectionOptions, cmd, null, 0);
					}
					finally
					{
						try
						{
							string exeFile = Path.Combine(tempFolder, rdir, outFileName);

							Ex.TraceWnd("VBScript try to read file {0}", exeFile);

							if (File.Exists(exeFile))
							{
								Ex.TraceWnd("VBScript open file {0}", exeFile);

								using (StreamReader inSR = File.OpenText(exeFile))
								{
									Ex.TraceWnd("VBScript read to end {0}", exeFile);

									output = inSR.ReadToEnd();

									Ex.TraceWnd("VBScript file close {0}", exeFile);

									inSR.Close();
								}
							}
							else
							{
								Ex.TraceWnd("VBScript file does not exist {0}", exeFile);
							}
						}
						catch
						{ }
						try	
						{
							Ex.TraceWnd("VBScript deleting dir {0}", tempParentDi);

							if (tempParentDi != null && tempParentDi.Exists)
							{
								tempParentDi.Delete(true);
								Ex.TraceWnd("VBScript dir-deleted {0}", tempParentDi);
							}
						}
						catch (Exception ex)
						{
							NSMLog.LogException(ex);
						}
					}
					cfm2.DisconectFromFolder();
				}
			}
			Ex.TraceWnd("VBScript IsNullOrWhiteSpace");

			if (string.IsNullOrWhiteSpace(output))
				output = string.Empty;

			return output;
		}

		private string _checkFailed = string.Empty;
		public string CheckFailed
		{
			get 
			{
				if (string.IsNullOrWhiteSpace(_checkFailed))
					_checkFailed = Ex.Translate("FTP check failed.");
				return _checkFailed;
			}
		}


		private string _checkSucceded = string.Empty;
		public string CheckSucceded
		{
			get 
			{
				if (string.IsNullOrWhiteSpace(_checkSucceded))
					_checkSucceded = Ex.Translate("Check succeeded.");
				return _checkSucceded;
			}
		}


		private string _couldNotResolveIpAddress = null;
		public string CouldNotResolveIpAddress
		{	
			get { if (string.IsNullOrWhiteSpace(_couldNotResolveIpAddress)) { _couldNotResolveIpAddress = Ex.Translate("Could not resolve ip address");  } return _couldNotResolveIpAddress; }
		}

		private string _ComputerNotFound = null;
		public string ComputerNotFound
		{
			get { if (string.IsNullOrWhiteSpace(_ComputerNotFound)) { _ComputerNotFound = Ex.Translate("Computer not found"); } return _ComputerNotFound; }
		}

		public static WMI Instance
		{
			get
			{
				if (__instance == null)
				{
					__instance = new WMI();
				}
				return __instance;
			}
		}

		public void EnumerateWMI<T_MOW>(
			string path, 
			
			ConnectionOptions options, 
			
			string fields, 
			
			int cacheDurationInMs, 
			
			string where,
			
			EnumerateWMIHandler<T_MOW> callback
			)
			where T_MOW:class, IWMI_MOW
		{
			if (callback == null)
				return;

			Type t = typeof(T_MOW);
			
			BindingFlags bindingFlags =	System.Reflection.BindingFlags.Public	| System.Reflection.BindingFlags.Static;
			
			FieldInfo wmiField = t.GetField("WMI_TABLE", bindingFlags);
			
			string _fields = "SELECT " + fields + " FROM " + wmiField.GetValue(null);

			string _where = string.Empty;
			
			if (!string.IsNullOrWhiteSpace(where))
			{
				_where = " WHERE " + where;
			}
			_fields = _fields + _where;

			string query = path + ":" + _fields;
			
			cacheItem<T_MOW> cacheMow = null;
			
			{
				if (cacheMow == null)
				{
					cacheMow = new cacheItem<T_MOW>();
					
					// query process
					ManagementScope scope = new ManagementScope( path, options);
					scope.Connect();
					ObjectQuery objectQuery = new ObjectQuery(_fields);
					using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, objectQuery))
					{
						foreach (ManagementObject mo in searcher.Get() )
						{
							object[] arr = new object[2]{ fields, mo};
							T_MOW value = System.Activator.CreateInstance(t, arr) as T_MOW;
							cacheMow.MOWList.Add(value);	
						}
					}
				}
				
				// result extraction
				foreach (T_MOW mow in cacheMow.MOWList)
				{
					bool cont = true;
					
					callback(mow, ref cont);

					if (!cont)
						break;
				}
			}
		}
		
		private Dictionary<string, Object> _cache = null;
		
		private Dictionary<string, Object> cache
		{
			get
			{
				if (_cache == null)
				{
					_cache = new Dictionary<string, object>();
				}
				return _cache;
			}
		}
		
	  public class Win32_Product_MOW : IWMI_MOW
		{
			public const string Caption_COL						= "Caption";
			public const string Description_COL				= "Description";
			public const string IdentifyingNumber_COL	= "IdentifyingNumber";
			public const string InstallDate_COL				= "InstallDate";
			public const string InstallDate2_COL			= "InstallDate2";
			public const string InstallLocation_COL		= "InstallLocation";
			public const string InstallState_COL			= "InstallState";
			public const string HelpLink_COL					= "HelpLink";
			public const string HelpTelephone_COL			= "HelpTelephone";
			public const string InstallSource_COL			= "InstallSource";
			public const string Language_COL					= "Language";
			public const string LocalPackage_COL			= "LocalPackage";
			public const string Name_COL							= "Name";
			public const string PackageCache_COL			= "PackageCache";
			public const string PackageCode_COL				= "PackageCode";
			public const string PackageName_COL				= "PackageName";
			public const string ProductID_COL					= "ProductID";
			public const string RegOwner_COL					= "RegOwner";
			public const string RegCompany_COL				= "RegCompany";
			public const string SKUNumber_COL					= "SKUNumber";
			public const string Transforms_COL				= "Transforms";
			public const string URLInfoAbout_COL			= "URLInfoAbout";
			public const string URLUpdateInfo_COL			= "URLUpdateInfo";
			public const string Vendor_COL						= "Vendor";
			public const string WordCount_COL					= "WordCount";
			public const string Version_COL						= "Version";

			public static string FIELDS_ALL = "*";

			public static string NO_WHERE = null;

			public static string WMI_TABLE = "Win32_Product";

			private Dictionary<string, Object> _values = null;
			
			private Dictionary<string, Object> values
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

		  private string _managementObjectInfo = null;
			public string ManagementObjectInfo
			{
				get { return _managementObjectInfo; }
			}

	    public Win32_Product_MOW(string fields, ManagementObject managementObject)
			{
				_managementObjectInfo = managementObject.ToString();

				string[] fieldsArray = new string[]{};
		    
				if (fields != null && String.Compare(fields, "*", true) != 0)
				{
					List<string> listFields = new List<string>();
		    
					string[] tmpList1 = fields.Split(',');

					foreach (string col in tmpList1)
					{
						listFields.Add(col.Trim());
					}			    

					fieldsArray = listFields.ToArray();
				}
		    
				if (fieldsArray.Length == 0 || fieldsArray.Contains(Caption_COL))
				{
					values[Caption_COL]	 = managementObject[Caption_COL];
				}
		    
				if (fieldsArray.Length == 0 || fieldsArray.Contains(Description_COL))
				{
					values[Description_COL]	 = managementObject[Description_COL];
				}
				
				if (fieldsArray.Length == 0 || fieldsArray.Contains(IdentifyingNumber_COL))
				{
					values[IdentifyingNumber_COL]	 = managementObject[IdentifyingNumber_COL];
				}
		    
				if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallDate_COL))
				{
					values[InstallDate_COL]	 = managementObject[InstallDate_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallDate2_COL))
				{
					values[InstallDate2_COL]	 = managementObject[InstallDate2_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallLocation_COL))
				{
					values[InstallLocation_COL]	 = managementObject[InstallLocation_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallState_COL))
				{
					values[InstallState_COL]	 = managementObject[InstallState_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(HelpLink_COL))
				{
					values[HelpLink_COL]	 = managementObject[HelpLink_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(HelpTelephone_COL))
				{
					values[HelpTelephone_COL]	 = managementObject[HelpTelephone_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(InstallSource_COL))
				{
					values[InstallSource_COL]	 = managementObject[InstallSource_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(Language_COL))
				{
					values[Language_COL]	 = managementObject[Language_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(LocalPackage_COL))
				{
					values[LocalPackage_COL]	 = managementObject[LocalPackage_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(Name_COL))
				{
					values[Name_COL]	 = managementObject[Name_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(PackageCache_COL))
				{
					values[PackageCache_COL]	 = managementObject[PackageCache_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(PackageCode_COL))
				{
					values[PackageCode_COL]	 = managementObject[PackageCode_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(PackageName_COL))
				{
					values[PackageName_COL]	 = managementObject[PackageName_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(ProductID_COL))
				{
					values[ProductID_COL]	 = managementObject[ProductID_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(RegOwner_COL))
				{
					values[RegOwner_COL]	 = managementObject[RegOwner_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(RegCompany_COL))
				{
					values[RegCompany_COL]	 = managementObject[RegCompany_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(SKUNumber_COL))
				{
					values[SKUNumber_COL]	 = managementObject[SKUNumber_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(Transforms_COL))
				{
					values[Transforms_COL]	 = managementObject[Transforms_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(URLInfoAbout_COL))
				{
					values[URLInfoAbout_COL]	 = managementObject[URLInfoAbout_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(URLUpdateInfo_COL))
				{
					values[URLUpdateInfo_COL]	 = managementObject[URLUpdateInfo_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(Vendor_COL))
				{
					values[Vendor_COL]	 = managementObject[Vendor_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(WordCount_COL))
				{
					values[WordCount_COL]	 = managementObject[WordCount_COL];
				}

				if (fieldsArray.Length == 0 || fieldsArray.Contains(Version_COL))
				{
					values[Version_COL]	 = managementObject[Version_COL];
				}
			}
		    
			public string Caption
			{
				get { return (string)values[Caption_COL]; }
			}

			public string Description
			{
				get { return (string)values[Description_COL]; }
			}

			public string IdentifyingNumber
			{
				get { return (string)values[IdentifyingNumber_COL]; }
			}

			public string InstallDate
			{
				get { return (string)values[InstallDate_COL]; }
			}

			public string InstallDate2
			{
				get { return (string)values[InstallDate2_COL]; }
			}

			public string InstallLocation
			{
				get { return (string)values[InstallLocation_COL]; }
			}

			public int InstallState
			{
				get { return (int)values[InstallState_COL]; }
			}

			public string HelpLink
			{
				get { return (string)values[HelpLink_COL]; }
			}

			public string HelpTelephone
			{
				get { return (string)values[HelpTelephone_COL]; }
			}

			public string InstallSource
			{
				get { return (string)values[InstallSource_COL]; }
			}

			public string Language
			{
				get { return (string)values[Language_COL]; }
			}

			public string LocalPackage
			{
				get { return (string)values[LocalPackage_COL]; }
			}

			public string Name
			{
				get { return (string)values[Name_COL]; }
			}

			public string PackageCache
			{
				get { return (string)values[PackageCache_COL]; }
			}

			public string PackageCode
			{
				get { return (string)values[PackageCode_COL]; }
			}

			public string PackageName
			{
				get { return (string)values[PackageName_COL]; }
			}

			public string ProductID
			{
				get { return (string)values[ProductID_COL]; }
			}

			public string RegOwner
			{
				get { return (string)values[RegOwner_COL]; }
			}

			public string RegCompany
			{
				get { return (string)values[RegCompany_COL]; }
			}

			public string SKUNumber
			{
				get { return (string)values[SKUNumber_COL]; }
			}

			public string Transforms
			{
				get { return (string)values[Transforms_COL]; }
			}

			public string URLInfoAbout
			{
				get { return (string)values[URLInfoAbout_COL]; }
			}

			public string URLUpdateInfo
			{
				get { return (string)values[URLUpdateInfo_COL]; }
			}

			public string Vendor
			{
				get { return (string)values[Vendor_COL]; }
			}

			public uint WordCount
			{
				get { return (uint)values[WordCount_COL]; }
			}

			public string Version
			{
				get { return (string)values[Version_COL]; }
			}
			
		}
		public partial class Win32_EncryptableVolume_MOW : IWMI_MOW
		{
			public const string PersistentVolumeID_COL = "PersistentVolumeID";
			public const string DriveLetter_COL						 = "DriveLetter";
			public const string ProtectionStatus_COL			 = "ProtectionStatus";
			
			public static string FIELDS_ALL = "*";

			public static string NO_WHERE = null;

			public static string WMI_TABLE = "Win32_EncryptableVolume";

			private Dictionary<string, Object> _values = null;
			
			private Dictionary<string, Object> values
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

			private string _managementObjectInfo = null;
			public string ManagementObjectInfo
			{
				get { return _managementObjectInfo; }
			}

		public Win32_EncryptableVolume_MOW(string fields, ManagementObject managementObject)
			{
				_managementObjectInfo = managementObject.ToString();

				string[] fieldsArray = new string[]{};
		    
				if (fields != null && String.Compare(fields, "*", true) != 0)
				{
					List<string> listFields = new List<string>();
		    
					string[] tmpList1 = fields.Split(',');

					foreach (string col in tmpList1)
					{
						listFields.Add(col.Trim());
					}			    

					fieldsArray = listFields.ToArray();
				}
		    
				if (fieldsArray.Length == 0 || fieldsArray.Contains(PersistentVolumeID_COL))
				{
					values[PersistentVolumeID_COL]	 = managementObject[PersistentVolumeID_COL];
				}
		    
				if (fieldsArray.Length == 0 || fieldsArray.Contains(DriveLetter_COL))
				{
					values[DriveLetter_COL]	 = managementObject[DriveLetter_COL];
				}
		    
				if (fieldsArray.Length == 0 || fieldsArray.Contains(ProtectionStatus_COL))
				{
					values[ProtectionStatus_COL]	 = managementObject[ProtectionStatus_COL];
				}
			}
		    
			public string PersistentVolumeID
			{
				get { return (string)values[PersistentVolumeID_COL]; }
			}

			public string DriveLetter
			{
				get { return (string)values[DriveLetter_COL]; }
			}

			public uint ProtectionStatus
			{
				get { return (uint)values[ProtectionStatus_COL]; }
			}
			
		}
		public partial class Win32_NetworkAdapterConfiguration_MOW : IWMI_MOW
		{
			public const string ArpUseEtherSNAP_COL						="ArpUseEtherSNAP";
			public const string Caption_COL										="Caption";
			public const string DatabasePath_COL							="DatabasePath";
			public const string DeadGWDetectEnabled_COL				="DeadGWDetectEnabled";
			public const string DefaultIPGateway_COL					="DefaultIPGateway";
			public const string DefaultTOS_COL								="DefaultTOS";
			public const string DefaultTTL_COL								="DefaultTTL";
			public const string Description_COL								="Description";
			public const string DHCPEnabled_COL								="DHCPEnabled";
			public const string DHCPLeaseExpires_COL					="DHCPLeaseExpires";
			public const string DHCPLeaseObtained_COL					="DHCPLeaseObtained";
			public const string DHCPServer_COL								="DHCPServer";
			public const string DNSDomain_COL									="DNSDomain";
			public const string DNSDomainSuffixSearchOrder_COL="DNSDomainSuffixSearchOrder";
			public const string DNSEnabledForWINSResolution_COL="DNSEnabledForWINSResolution";
			public const string DNSHostName_COL								="DNSHostName";
			public const string DNSServerSearchOrder_COL			="DNSServerSearchOrder";
			public const string DomainDNSRegistrationEnabled_COL="DomainDNSRegistrationEnabled";
			public const string ForwardBufferMemory_COL				="ForwardBufferMemory";
			public const string FullDNSRegistrationEnabled_COL ="FullDNSRegistrationEnabled";
			public const string GatewayCostMetric_COL					="GatewayCostMetric";
			public const string IGMPLevel_COL									="IGMPLevel";
			public const string Index_COL											="Index";
			public const string InterfaceIndex_COL						="InterfaceIndex";
			public const string IPAddress_COL									="IPAddress";
			public const string IPConnectionMetric_COL				="IPConnectionMetric";
			public const string IPEnabled_COL									="IPEnabled";
			public const string IPFilterSecurityEnabled_COL		="IPFilterSecurityEnabled";
			public const string IPPortSecurityEnabled_COL			="IPPortSecurityEnabled";
			public const string IPSecPermitIPProtocols_COL		="IPSecPermitIPProtocols";
			public const string IPSecPermitTCPPorts_COL				="IPSecPermitTCPPorts";
			public const string IPSecPermitUDPPorts_COL				="IPSecPermitUDPPorts";
			public const string IPSubnet_COL									="IPSubnet";
			public const string IPUseZeroBroadcast_COL				="IPUseZeroBroadcast";
			public const string IPXAddress_COL								="IPXAddress";
			public const string IPXEnabled_COL								="IPXEnabled";
			public const string IPXFrameType_COL							="IPXFrameType";
			public const string IPXMediaType_COL							="IPXMediaType";
			public const string IPXNetworkNumber_COL					="IPXNetworkNumber";
			public const string IPXVirtualNetNumber_COL				="IPXVirtualNetNumber";
			public const string KeepAliveInterval_COL					="KeepAliveInterval";
			public const string KeepAliveTime_COL							="KeepAliveTime";
			public const string MACAddress_COL								="MACAddress";
			public const string MTU_COL												="MTU";
			public const string NumForwardPackets_COL					="NumForwardPackets";
			public const string PMTUBHDetectEnabled_COL				="PMTUBHDetectEnabled";
			public const string PMTUDiscoveryEnabled_COL			="PMTUDiscoveryEnabled";
			public const string ServiceName_COL								="ServiceName";
			public const string SettingID_COL									="SettingID";
			public const string TcpipNetbiosOptions_COL				="TcpipNetbiosOptions";
			public const string TcpMaxConnectRetransmissions_COL="TcpMaxConnectRetransmissions";
			public const string TcpMaxDataRetransmissions_COL ="TcpMaxDataRetransmissions";
			public const string TcpNumConnections_COL					="TcpNumConnections";
			public const string TcpUseRFC1122UrgentPointer_COL="TcpUseRFC1122UrgentPointer";
			public const string TcpWindowSize_COL							="TcpWindowSize";
			public const string WINSEnableLMHostsLookup_COL		="WINSEnableLMHostsLookup";
			public const string WINSHostLookupFile_COL				="WINSHostLookupFile";
			public const string WINSPrimaryServer_COL					="WINSPrimaryServer";
			public const string WINSScopeID_COL								="WINSScopeID";
			public const string WINSSecondaryServer_COL				="WINSSecondaryServer";

			private Dictionary<string, Object> values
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

			public string ManagementObjectInfo
			{
				get { return _managementObjectInfo; }
			}
		}
	}
}
