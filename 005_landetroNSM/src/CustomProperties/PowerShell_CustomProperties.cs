/*
 * Declares the settings for a PowerShell script check. These are the script to run, a parameter
 * string, a success rule, and the text that the rule uses. The success rule, SuccessType, defaults
 * to NotContainsString.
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
	[CT("PowerShell")]
	[TPC("Custom properties")]
	[CD("Use your own PowerShell script as monitoring check")]
	[CH("You can specify several parameters separated by comas")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	public class PowerShell_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue("")]
		[NotNullOrWhiteSpace]
		public string ScriptToRun
		{
			get { return GetProperty<string>(() => ScriptToRun); }
			set { SetProperty<string>(() => ScriptToRun, value); }
		}

		/// <summary>
		/// Unlike ScriptToRun and ResultText, this property carries no NotNullOrWhiteSpace
		/// attribute.
		/// </summary>
		[DataMember]
		[DefaultValue("")]
		public string Parameters
		{
			get { return GetProperty<string>(() => Parameters); }
			set { SetProperty<string>(() => Parameters, value); }
		}

		/// <summary>
		/// Holds a CommandLineSuccessTypes value, defaulting to NotContainsString, and is stored
		/// like every other property here through GetProperty/SetProperty.
		/// </summary>
		[DataMember]
		[DefaultValue(CommandLineSuccessTypes.NotContainsString)]
		public CommandLineSuccessTypes SuccessType
		{
			get { return GetProperty<CommandLineSuccessTypes>(() => SuccessType); }
			set { SetProperty<CommandLineSuccessTypes>(() => SuccessType, value); }
		}

		[DataMember]
		[DefaultValue("")]
		[NotNullOrWhiteSpace]
		public string ResultText
		{
			get { return GetProperty<string>(() => ResultText); }
			set { SetProperty<string>(() => ResultText, value); }
		}
	}
}
