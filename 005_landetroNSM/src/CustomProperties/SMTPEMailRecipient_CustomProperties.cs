/*
 * Defines the recipient and message settings used for SMTP test emails, plus the SMTP mail
 * server's properties wrapper and check. SMTPEMailRecipient derives from BaseClass rather than the
 * custom-check settings base. Its validation depends on its Parent: when that parent is
 * SMTPMailServer_CustomProperties with SendAnEmailToOneOrMoreRecipients turned off, every
 * recipient field is exempt from validation. SMTPMailServer_Check delegates each run to the MISC
 * engine's SMTPMailBox method.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;
using landetro.NSM.Checks;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace landetro.NSM.CustomProperties
{
	#region SMTP

	[CH ("Email messages are send in plain text format. Multiple recipients can be specified by separating each email address using a semicolon(;)")]
	[CT ("Recipient and email format")]
	[CD ("Recipient and email format")]
	[DataContract]
	[Serializable]
	public class SMTPEMailRecipient: BaseClass
	{
		[NotNullOrWhiteSpace]
		[DataMember]
		public string From
		{
			get { return GetProperty( () => From ); }
			set { SetProperty ( () => From , value);   }
		}


		[NotNullOrWhiteSpace]
		[DataMember]
		public string To
		{
			get { return GetProperty( () => To ); }
			set { SetProperty ( () => To , value);   }
		}

		[DefaultValue("SMTP Server Test Email")]
		[NotNullOrWhiteSpace]
		[DataMember]
		public string Subject
		{
			get { return GetProperty( () => Subject ); }
			set { SetProperty ( () => Subject , value);   }
		}
		
		[NotNullOrWhiteSpace]
		[DefaultValue("This email has been sent by LANDETRO Network Server Monitor to test the functionality of an SMTP Server to send email")]
		[DataMember]
		public string MessageBody
		{
			get { return GetProperty( () => MessageBody ); }
			set { SetProperty ( () => MessageBody , value);   }
		}

		protected override string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
		{
			// The translated message is built once and reused for both address checks.
			var s_InvalidEmailMessage = "Invalid email".Translate();
            // This parent test comes first, so with sending disabled no property of the recipient
            // is validated at all, including by the base class's rules.
            if (this.Parent != null && this.Parent is SMTPMailServer_CustomProperties)
            {
                var parent = this.Parent as SMTPMailServer_CustomProperties;
                if (!parent.SendAnEmailToOneOrMoreRecipients)
                {
                    @continue = false;
                    return null;
                }
            }

			if(propertyName.OR( ()=>To ))
			{
				// A blank To or From skips the address format test and falls through to the base
				// validation. Only non-blank values are tested with ValidateAllEmail; going by the
				// CH text, the field may hold several semicolon-separated addresses.
				if(!string.IsNullOrWhiteSpace(To) && !To.ValidateAllEmail())
				{
					// The error is written to the trace output as well as returned to the caller.
					System.Diagnostics.Trace.WriteLine(s_InvalidEmailMessage); 
					return s_InvalidEmailMessage;
				}
			}
			if(propertyName.OR( ()=>From ))
			{
				if(!string.IsNullOrWhiteSpace(From) && !From.ValidateAllEmail())
				{
					System.Diagnostics.Trace.WriteLine(s_InvalidEmailMessage); 
					return s_InvalidEmailMessage;
				}
			}
			return base.ValidateProperty(propertyName, propertyValue, ref @continue);
		}
	}

	[Serializable]
	[DataContract]
	[CheckType(typeof(SMTPMailServer_Check))]
	public class SMTPMailServer_AllProperties : CheckAllProperties<SMTPMailServer_CustomProperties>
	{ 
 	}

	[Serializable]
	public class SMTPMailServer_Check : Check<SMTPMailServer_AllProperties>
	{
		public SMTPMailServer_Check(Guid propertiesId, Guid computerId)
			:base(propertiesId, computerId)
		{ 
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			landetro.NSM.Engine.MISC.Instance.SMTPMailBox(args, result);
		}
	}
	#endregion   
}
