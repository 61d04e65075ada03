/*
 * Defines the group membership check. UserAndGroupMembership_CustomProperties names a domain, a
 * group, and the members allowed in that group. The wrapper links them to
 * UserAndGroupMembership_Check through CheckType. The check's CustomRun forwards its arguments and
 * result to WMI.Instance.UserAndGroupMembership.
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
	[CT("Users and groups members")]
	[TPC("Custom properties")]
	[CD("Check group allowed members on the target computer(s)")]
	[CH("Only the names in the 'Allowed members' list are supposed to be member of the group")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.OperatingSystem)]
	[DataContract]
	[WMI]
	public class UserAndGroupMembership_CustomProperties : CustomCheckPropeties
	{
		/// <summary>
		/// Domain, Group and AllowedMembers are each marked NotNullOrWhiteSpace, so none of the
		/// three may be left blank.
		/// </summary>
		[DataMember]
		[DefaultValue("DomainName")]
		[NotNullOrWhiteSpace]
		public String Domain
		{
			get { return GetProperty<String>(() => Domain); }
			set { SetProperty<String>(() => Domain, value); }
		}

		[DataMember]
		[DefaultValue("NSMAdministrators")]
		[NotNullOrWhiteSpace]
		public String Group
		{
			get { return GetProperty<String>(() => Group); }
			set { SetProperty<String>(() => Group, value); }
		}

		/// <summary>
		/// Held as one string, not a collection. The default "UserOne, UserTwo" shows names
		/// separated by a comma and a space, and no splitting happens in this class.
		/// </summary>
		[DataMember]
		[DefaultValue("UserOne, UserTwo")]
		[NotNullOrWhiteSpace]
		public String AllowedMembers
		{
			get { return GetProperty<String>(() => AllowedMembers); }
			set { SetProperty<String>(() => AllowedMembers, value); }
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(UserAndGroupMembership_Check))]
	public class UserAndGroupMembership_AllProperties : CheckAllProperties<UserAndGroupMembership_CustomProperties>
	{ }

	[Serializable]
	public class UserAndGroupMembership_Check : Check<UserAndGroupMembership_AllProperties>
	{
		public UserAndGroupMembership_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
		{ }

		/// <summary>
		/// Adds no logic of its own: the arguments and the result to fill are handed unchanged to
		/// the WMI singleton.
		/// </summary>
		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			WMI.Instance.UserAndGroupMembership(args, result);
		}
	}
}
