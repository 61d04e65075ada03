/*
 * Holds the settings of the IMAP mail server check: port, timeout, encryption, server
 * authentication and an optional mail count test on a folder. Every property reads and writes
 * through GetProperty and SetProperty, keyed by a lambda that names the property, and keeps no
 * field of its own. ValidateProperty overrides the base rules so that the folder and count
 * settings are not validated while PerformMailCount is false.
 */
using System;
using System.Runtime.Serialization;

using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using System.ComponentModel;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[CheckCategory(CheckCategories.NetworkInternet)]
	[Serializable()]
	[DataContract()]
	[TPC("Custom properties")]
	[CT("IMAP mail server")]
	[CD("Check the availability of IMAP mail server")]
	[CH("")]
	public class IMAPMailServer_CustomProperties : CustomCheckPropeties
	{
		#region Port
		[DataMember()]
		[DefaultValue(993)]
		[MinimIntValue(0)]
		public int Port
		{
			get { return GetProperty<int>(() => this.Port); }
			set { SetProperty(() => this.Port, value); }
		}
		#endregion

		#region TimeoutMs
		[DataMember()]
		[DefaultValue(7000)]
		[MinimIntValue(10)]
		public int TimeoutMs
		{
			get { return GetProperty<int>(() => this.TimeoutMs); }
			set { SetProperty(() => this.TimeoutMs, value); }
		}
		#endregion

		#region EncryptedConnection
		[DataMember()]
		[DefaultValue(true)]
		public bool EncryptedConnection
		{
			get { return GetProperty<bool>(() => this.EncryptedConnection); }
			set { SetProperty(() => this.EncryptedConnection, value); }
		}
		#endregion

		#region PerformServerAuthentication
		[DataMember()]
		[DefaultValue(true)]
		public bool PerformServerAuthentication
		{
			get { return GetProperty<bool>(() => this.PerformServerAuthentication); }
			set { SetProperty(() => this.PerformServerAuthentication, value); }
		}
		#endregion

		#region PerformMailCount
		[DataMember()]
		[DefaultValue(false)]
		public bool PerformMailCount
		{
			get { return GetProperty<bool>(() => this.PerformMailCount); }
			set { SetProperty(() => this.PerformMailCount, value); }
		}
		#endregion

		#region FolderName
		[DataMember()]
		[DefaultValue("Inbox")]
		[NotNullOrWhiteSpace()]
		public string FolderName
		{
			get { return GetProperty<string>(() => this.FolderName); }
			set { SetProperty(() => this.FolderName, value); }
		}
		#endregion

		#region Operator
		[DataMember()]
		[DefaultValue(Equality_Operators.LessThan)]
		public Equality_Operators Operator
		{
			get { return GetProperty<Equality_Operators>(() => this.Operator); }
			set { SetProperty(() => this.Operator, value); }
		}
		#endregion

		#region MailCountValue
		[DataMember()]
		[DefaultValue(10)]
		[MinimIntValue(1)]
		public int MailCountValue
		{
			get { return GetProperty<int>(() => this.MailCountValue); }
			set { SetProperty(() => this.MailCountValue, value); }
		}
		#endregion

		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			if (Ex.OR(propertyName,
				() => this.FolderName))
			{
				// Example: with PerformMailCount false and FolderName blank, this branch returns
				// before the base call, so the blank folder never reaches base.ValidateProperty.
				if (this.PerformMailCount == false)
				{
					@continue = false;
					return null;
				}
			}

			if (Ex.OR(propertyName,
				() => this.MailCountValue))
			{
				if (this.PerformMailCount == false)
				{
					@continue = false;
					return null;
				}
			}

			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}
}
