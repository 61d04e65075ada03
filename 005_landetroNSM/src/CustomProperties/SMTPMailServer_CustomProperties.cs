/*
 * Holds the settings of the SMTP mail server check: port, timeout, encryption, server
 * authentication and an optional email to one or more recipients. Properties go through
 * GetProperty and SetProperty, keyed by a lambda that names the property. This class has no
 * ValidateProperty override, so SMTPEMailRecipient reaches the base rules whether or not
 * SendAnEmailToOneOrMoreRecipients is set.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;
namespace landetro.NSM.CustomProperties
{
	[CheckCategory(CheckCategories.NetworkInternet)]
	[Serializable()]
	[DataContract()]
	[TPC("Custom properties")]
	[CT("SMTP mail server")]
	[CD("Check the availability of SMTP mail server")]
	[CH("")]
	public class SMTPMailServer_CustomProperties : CustomCheckPropeties
	{
		#region Port
		[DataMember()]
		[DefaultValue(587)]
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
		[DefaultValue(false)]
		public bool EncryptedConnection
		{
			get { return GetProperty<bool>(() => this.EncryptedConnection); }
			set { SetProperty(() => this.EncryptedConnection, value); }
		}
		#endregion

		#region PerformServerAuthentication
		[DataMember()]
		[DefaultValue(false)]
		public bool PerformServerAuthentication
		{
			get { return GetProperty<bool>(() => this.PerformServerAuthentication); }
			set { SetProperty(() => this.PerformServerAuthentication, value); }
		}
		#endregion

		#region SendAnEmailToOneOrMoreRecipients
		/// <summary>
		/// Unlike the other switches in this class, this one has no DefaultValue.
		/// </summary>
		[DataMember()]
		public bool SendAnEmailToOneOrMoreRecipients
		{
			get { return GetProperty<bool>(() => this.SendAnEmailToOneOrMoreRecipients); }
			set { SetProperty(() => this.SendAnEmailToOneOrMoreRecipients, value); }
		}
		#endregion

		#region SMTPEMailRecipient
		[DataMember()]
		[EnsureNotNull()]
		public SMTPEMailRecipient SMTPEMailRecipient
		{
			get { return GetProperty<SMTPEMailRecipient>(() => this.SMTPEMailRecipient); }
			set { SetProperty(() => this.SMTPEMailRecipient, value); }
		}
		#endregion

		/// <summary>
		/// This value is computed on each read: an empty string while
		/// SendAnEmailToOneOrMoreRecipients is false, otherwise the recipient's To text. It carries
		/// no DataMember, so it is not part of the data contract.
		/// </summary>
		public string SMTPEMailDisplayText
		{
			get
			{
				if (SendAnEmailToOneOrMoreRecipients == false)
					return string.Empty;

				return this.SMTPEMailRecipient.To;
			}
		}
	}
}
