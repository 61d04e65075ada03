/*
 * Runs the IMAP mail server check. The base class takes the properties and computer ids, and
 * CustomRun passes each run's arguments and result to Engine.MISC.Instance.IMAPMailBox.
 */
using System;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[Serializable()]
	public class IMAPMailServer_Check : Check<IMAPMailServer_AllProperties>
	{
		public IMAPMailServer_Check(Guid propertiesId, Guid computerId)
			: base(propertiesId, computerId)
		{
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			Engine.MISC.Instance.IMAPMailBox(args, result);
		}
	}
}
