/*
 * Binds the NNTP news custom properties to NNTPNewsServer_Check through CheckType, and takes all
 * of its members from the generic base.
 */
using System;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Properties;

namespace landetro.NSM.CustomProperties
{
	[Serializable()]
	[DataContract()]
	[CheckType(typeof(NNTPNewsServer_Check))]
	public class NNTPNewsServer_AllProperties : CheckAllProperties<NNTPNewsServer_CustomProperties>
	{
	}
}
