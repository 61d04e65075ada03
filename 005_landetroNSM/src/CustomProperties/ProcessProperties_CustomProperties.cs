/*
 * Declares the process properties check: which process measure to read, the process name, a
 * comparison operator and an integer threshold, all serialized data members stored through the
 * base class. The properties wrapper names ProcessProperties_Check via CheckType, and that check
 * delegates each run to the WMI engine's ProcessProperties method. Going by the CH text, the
 * process name is entered with its extension.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;
using System.ComponentModel;

namespace landetro.NSM.CustomProperties
{
	#region ProcessProperties_CustomProperties

    [TPC("Custom properties")]
	[CD("Checks properties related to a running process on the target computer(s)")]
	[CheckCategory(new CheckCategories[] { CheckCategories.WindowsOS, CheckCategories.Generic })]
	[CH("NOTE: When specifying the process to monitor include the process extension, e.g. 'explorer.exe'")]
	[WMI]
	[CT("Process properties (memory/CPU/handles etc.)")]
	[DataContract]
	[Serializable]
	public class ProcessProperties_CustomProperties : CustomCheckPropeties
	{ 
		[DataMember]
		[DefaultValue(ProcessCheckTypes.ProcessorTime)]
		public ProcessCheckTypes ProcessCheckType
		{
			get { return GetProperty( () => ProcessCheckType ); }
			set { SetProperty ( () => ProcessCheckType , value);   }
		}

		[SkipDefaultValue]
		[DefaultValue("explorer.exe")]
		[NotNullOrWhiteSpace]
		[DataMember]
		public string ProcessName
		{
			get { return GetProperty( () => ProcessName ); }
			set { SetProperty ( () => ProcessName , value);   }
		}

		[DataMember]
		[DefaultValue(ProcessPropertiesOperators.Smaller)]
		public ProcessPropertiesOperators Operator
		{
			get { return GetProperty( () => Operator ); }
			set { SetProperty ( () => Operator , value);   }
		}

		// Value has a floor of 1 through MinimIntValue, while the port and threshold settings
		// elsewhere in these files have floors of 0.
		[MinimIntValue(1)]
		[DefaultValue(20)]
		[DataMember]
		[NotNullOrWhiteSpace]
		public int Value
		{
			get { return GetProperty( () => Value ); }
			set { SetProperty ( () => Value , value);   }
		}
	}
	
	[Serializable]
	[DataContract]
	[CheckType(typeof(ProcessProperties_Check))]
	public class ProcessProperties_AllProperties : CheckAllProperties<ProcessProperties_CustomProperties>
	{ 
 	}

	[Serializable]
	public class ProcessProperties_Check : Check<ProcessProperties_AllProperties>
	{
		public ProcessProperties_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
            // The check contributes no logic of its own; the WMI engine receives the run arguments
            // and the result object.
            landetro.NSM.Engine.WMI.Instance.ProcessProperties(args, result);
		}
	}
	#endregion
}
