/*
 * Defines the LDAP query check. It has a single boolean property, PerformServerAuthentication,
 * which defaults to true. A wrapper links that property to LDAPQuery_Check via CheckType, and the
 * check's CustomRun hands its arguments and result to MISC.Instance.LDAPQuery. The property class
 * carries no WMI attribute.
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
	[CT("LDAP query")]
	[TPC("Custom properties")]
	[CD("Check the status of the LDAP services on the target computer(s)")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	public class LDAPQuery_CustomProperties : CustomCheckPropeties
	{
		[DataMember]
		[DefaultValue(true)]
		public Boolean PerformServerAuthentication
		{
			get { return GetProperty<Boolean>(() => PerformServerAuthentication); }
			set { SetProperty<Boolean>(() => PerformServerAuthentication, value); }
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(LDAPQuery_Check))]
	public class LDAPQuery_AllProperties : CheckAllProperties<LDAPQuery_CustomProperties>
	{ }

	[Serializable]
	public class LDAPQuery_Check : Check<LDAPQuery_AllProperties>
	{
		public LDAPQuery_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		/// <summary>
		/// Everything specific to the check is delegated; this class only passes the constructor
		/// IDs to its base and makes this forwarding call.
		/// </summary>
		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			MISC.Instance.LDAPQuery(args, result);
		}
	}
}
