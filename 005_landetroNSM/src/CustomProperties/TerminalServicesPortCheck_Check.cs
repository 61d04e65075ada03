using System;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
namespace landetro.NSM.CustomProperties
{
	/// <summary>
	/// This is the check engine for the Terminal services port check. This class
	/// can be used in an engine where the checks are executed using
	/// threads
	/// </summary>
	
	[Serializable()]
	public class TerminalServicesPortCheck_Check : Check<TerminalServicesPortCheck_AllProperties>
	{
		public TerminalServicesPortCheck_Check(Guid propertiesId, Guid computerId)
			: base(propertiesId, computerId)
		{
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			Engine.MISC.Instance.TerminalServicesPortCheck(args, result);
		}
	}
}
