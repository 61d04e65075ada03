/*
 * Holds the settings of the NNTP news server check: port, encryption, timeout, and an optional
 * command sent on connect along with an optional response text. Each property goes through
 * GetProperty and SetProperty, keyed by a lambda that names it. ValidateProperty makes the command
 * and response settings depend on their switches. CommadText needs SendCommandWhenConnected, and
 * ResponseText needs both SendCommandWhenConnected and CheckResponseText before it reaches the
 * base rules.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[CD("Check NNTP news server by establishing a connection to the remote TCP")]
	[CT("NNTP news server")]
	[CH("In the 'Port' field, enter a valid TCP port number.\n The default 'Timeout' value is suitable for most connections")]
	[CheckCategory(CheckCategories.NetworkInternet)]
	[TPC("Custom properties")]
	[Serializable()]
	[DataContract()]
	public class NNTPNewsServer_CustomProperties : CustomCheckPropeties
	{
		#region Port
		[DataMember()]
		[DefaultValue(119)]
		[MinimIntValue(0)]
		public int Port
		{
			get { return GetProperty<int>(() => this.Port); }
			set { SetProperty(() => this.Port, value); }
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

		#region SendCommandWhenConnected
		[DataMember()]
		[DefaultValue(false)]
		public bool SendCommandWhenConnected
		{
			get { return GetProperty<bool>(() => this.SendCommandWhenConnected); }
			set { SetProperty(() => this.SendCommandWhenConnected, value); }
		}
		#endregion

		#region CommadText
		/// <summary>
		/// Unlike Port and TimeoutMs, this property has no DefaultValue.
		/// </summary>
		[DataMember()]
		[NotNullOrWhiteSpace()]
		public string CommadText
		{
			get { return GetProperty<string>(() => this.CommadText); }
			set { SetProperty(() => this.CommadText, value); }
		}
		#endregion

		#region CheckResponseText
		[DataMember()]
		public bool CheckResponseText
		{
			get { return GetProperty<bool>(() => this.CheckResponseText); }
			set { SetProperty(() => this.CheckResponseText, value); }
		}
		#endregion

		#region ResponseText
		[DataMember()]
		[NotNullOrWhiteSpace()]
		public string ResponseText
		{
			get { return GetProperty<string>(() => this.ResponseText); }
			set { SetProperty(() => this.ResponseText, value); }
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

		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			if (Ex.OR(propertyName,
				() => this.CommadText,
				() => this.ResponseText))
			{
				if (this.SendCommandWhenConnected == false)
				{
					@continue = false;
					return null;
				}
			}

			// This gate is reached only if the first one did not return. Example: with
			// SendCommandWhenConnected true, CheckResponseText false and ResponseText empty, the
			// first gate passes and this one returns null. With both switches true, the value goes
			// on to base.ValidateProperty.
			if (Ex.OR(propertyName, () => this.ResponseText))
			{
				if (this.CheckResponseText == false)
				{
					@continue = false;
					return null;
				}
			}

			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}
}
