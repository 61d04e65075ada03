/*
 * Declares the settings for a command-line output check and ties them to the check that runs it.
 * The four settings are serialized data members stored through the base class's GetProperty and
 * SetProperty. CommandLineExecutableOutput_AllProperties wraps the settings type, and its
 * CheckType attribute names CommandLineExecutableOutput_Check. That check's CustomRun hands the
 * run arguments and result straight to the WMI engine instance.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows.Forms;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[DataContract]
    [WMI]
	[TPC("Custom properties")]
	[CD("Check the text output of a command line tool to determine proper function of the target computer(s)")]
	[CheckCategory(new CheckCategories[] { CheckCategories.WindowsOS, CheckCategories.Generic })]
	[CH("")]
	[CT("Command line executable output")]
	[Serializable]
	public class CommandLineExecutableOutput_CustomProperties : CustomCheckPropeties
	{ 
        [NotNullOrWhiteSpace]
		[DataMember]
		[DefaultValue("Ping")]
		public string FileToRun
		{
			// The lambda identifies the property to the base class store; most properties in these
			// settings types follow this same get/set pattern.
			get { return GetProperty( () => FileToRun ); }
			set { SetProperty ( () => FileToRun , value);   }
		}

		[DefaultValue("www.google.com")]
		[DataMember]
		public string Parameters
		{
			get { return GetProperty( () => Parameters ); }
			set { SetProperty ( () => Parameters , value);   }
		}

		// Unlike the other three settings, SuccessType carries no DefaultValue attribute.
		[DataMember]
		public CommandLineSuccessTypes SuccessType
		{
			get { return GetProperty( () => SuccessType ); }
			set { SetProperty ( () => SuccessType , value);   }
		}

		[NotNullOrWhiteSpace]
		[DataMember]
		[DefaultValue("Reply")]
		public string ResultText
		{
			get { return GetProperty( () => ResultText ); }
			set { SetProperty ( () => ResultText , value);   }
		}
	}


	[Serializable]
	[DataContract]
	[CheckType(typeof(CommandLineExecutableOutput_Check))]
	public class CommandLineExecutableOutput_AllProperties : CheckAllProperties<CommandLineExecutableOutput_CustomProperties>
	{ 
 	}

	[Serializable]
	public class CommandLineExecutableOutput_Check : Check<CommandLineExecutableOutput_AllProperties>
	{
		public CommandLineExecutableOutput_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			// The check adds nothing of its own; the outcome is whatever this engine call writes
			// into result.
			landetro.NSM.Engine.WMI.Instance.CommandLineExecutableOutput(args, result);
		}
	}
}
