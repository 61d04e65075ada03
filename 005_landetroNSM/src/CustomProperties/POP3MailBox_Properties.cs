/*
 * Links the POP3 custom properties to POP3MailBox_Check through CheckType. Unlike its siblings, it
 * is named _Properties rather than _AllProperties.
 */
using System;
using landetro.NSM.Attributes;
using System.Runtime.Serialization;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[Serializable()]
	[DataContract()]
	[CheckType(typeof(POP3MailBox_Check))]
	public class POP3MailBox_Properties : CheckAllProperties<POP3MailBox_CustomProperties>
	{
	}
}
