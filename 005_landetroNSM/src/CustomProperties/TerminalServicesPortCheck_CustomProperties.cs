/*
 * Holds the settings of the terminal services port check: port, timeout, and an optional command
 * sent on connect with an optional response text. Each property reads and writes through
 * GetProperty and SetProperty, keyed by a lambda that names it. ValidateProperty gates CommadText
 * on SendCommandWhenConnected, and gates ResponseText on both that switch and CheckResponseText,
 * before the base rules apply.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
namespace landetro.NSM.CustomProperties
{
	[TPC("Custom properties")]
	[CD("Terminal Services Port Check")]
	[CT("Terminal services: port")]
	[CH("")]
	[CheckCategory(CheckCategories.WindowsOS, CheckCategories.TerminalServices)]
	[Serializable()]
	[DataContract()]
	public class TerminalServicesPortCheck_CustomProperties : CustomCheckPropeties
	{
		#region Port
		/// <summary>
		/// The default of 3389 is the standard Remote Desktop Protocol port.
		/// </summary>
		[DataMember()]
		[DefaultValue(3389)]
		[MinimIntValue(0)]
		public int Port
		{
			get { return GetProperty<int>(() => this.Port); }
			set { SetProperty(() => this.Port, value); }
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
		[NotNullOrWhiteSpace()]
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
