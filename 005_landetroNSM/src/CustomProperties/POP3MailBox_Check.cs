/*
 * Runs the POP3 mailbox check. The base class takes the properties and computer ids, and CustomRun
 * passes each run to Engine.MISC.Instance.POP3MailBox.
 */
using System;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	[Serializable()]
	public class POP3MailBox_Check : Check<POP3MailBox_Properties>
	{
		public POP3MailBox_Check(Guid propertiesId, Guid computerId)
			: base(propertiesId, computerId)
		{
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			Engine.MISC.Instance.POP3MailBox(args, result);
		}
	}
}
