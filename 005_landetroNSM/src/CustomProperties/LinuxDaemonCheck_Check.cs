using System;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
namespace landetro.NSM.CustomProperties
{
	/// <summary>
	/// This is the check engine for the Linux daemon check. This class
	/// can be used in an engine where the checks are executed using
	/// threads
	/// </summary>
	
	[Serializable()]
	public class LinuxDaemonCheck_Check : Check<LinuxDaemonCheck_AllProperties>
	{
		public LinuxDaemonCheck_Check(Guid propertiesId, Guid computerId)
			: base(propertiesId, computerId)
		{
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			Engine.SSH.Instance.LinuxDaemonCheck(args, result);
		}
	}
}
