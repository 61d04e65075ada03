/*
 * Defines the file existence check. FileExistence_CustomProperties holds the path, whether the
 * file is expected to exist, and an optional text to look for. FileExistence_AllProperties links
 * them to FileExistence_Check via CheckType, and the check's CustomRun passes its arguments and
 * result to WMI.Instance.FileExistence. Validation of StringInFile depends on the other two
 * settings.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Engine;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[Serializable]
	[CT("File existence")]
	[TPC("Custom properties")]
	[CD("Check that the file exists, and optionally check if it contains a particular text")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class FileExistence_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue("C:\\WINDOWS\\system\\setup.inf")]
		[NotNullOrWhiteSpace]
		[SkipDefaultValue]
		public string FileName
		{
			get { return GetProperty<string>(() => FileName); }
			set { SetProperty<string>(() => FileName, value); }
		}

		[DataMember]
		[DefaultValue(FileExistence_Types.Exists)]
		public FileExistence_Types FileExistence_Types
		{
			get { return GetProperty<FileExistence_Types>(() => FileExistence_Types); }
			set { SetProperty<FileExistence_Types>(() => FileExistence_Types, value); }
		}

		/// <summary>
		/// Decides whether StringInFile takes part in validation at all; defaults to true.
		/// </summary>
		[DataMember]
		[DefaultValue(true)]
		public Boolean MustContainsString
		{
			get { return GetProperty<Boolean>(() => MustContainsString); }
			set { SetProperty<Boolean>(() => MustContainsString, value); }
		}

		[DataMember]
		[DefaultValue("Windows Setup")]
		[NotNullOrWhiteSpace]
		[SkipDefaultValue]
		public string StringInFile
		{
			get { return GetProperty<string>(() => StringInFile); }
			set { SetProperty<string>(() => StringInFile, value); }
		}

		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			if (Ex.OR(propertyName, () => StringInFile))
			{
				if (FileExistence_Types == FileExistence_Types.DoesNotExist)
				{
					@continue = false;
					return null;
				}
				else
				{
					if (MustContainsString == false)
					{
						@continue = false;
						return null;
					}
				}
			}

			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(FileExistence_Check))]
	public class FileExistence_AllProperties : CheckAllProperties<FileExistence_CustomProperties>
	{ }

	[Serializable]
	public class FileExistence_Check : Check<FileExistence_AllProperties>
	{
		public FileExistence_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.FileExistence(args, result);
		}
	}
}
