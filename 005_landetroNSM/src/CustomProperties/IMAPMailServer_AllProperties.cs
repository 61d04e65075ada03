/*
 * Ties the IMAP custom properties to IMAPMailServer_Check through CheckType, and declares no
 * members of its own.
 */
using System;
using landetro.NSM.Attributes;
using System.Runtime.Serialization;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[DataContract()]
	[Serializable()]
	[CheckType(typeof(IMAPMailServer_Check))]
	public class IMAPMailServer_AllProperties : CheckAllProperties<IMAPMailServer_CustomProperties>
	{
	}
}
