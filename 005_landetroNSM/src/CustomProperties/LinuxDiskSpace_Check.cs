using System;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;

namespace landetro.NSM.CustomProperties
{
	/// <summary>
	/// This is the check engine for the Linux disk space check. This class
	/// can be used in an engine where the checks are executed using
	/// threads
	/// </summary>
	[Serializable()]
	public class LinuxDiskSpace_Check : Check<LinuxDiskSpace_AllProperties>
	{
		public LinuxDiskSpace_Check(Guid propertiesId, Guid computerId)
			: base(propertiesId, computerId)
		{
		}

		protected override void CustomRun(ICheckRunArguments args, CheckResult result)
		{
			Engine.SSH.Instance.LinuxDiskSpace(args, result);
		}
	}
}
