/*
 * Runs the generic SSH script check by handing each attempt's arguments and result to
 * SSH.Instance; retries, error capture and publishing come from the Check base class.
 */
using System;
using System.Windows.Forms;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Properties;
using static landetro.NSM.Utils;
using Microsoft.CSharp;
using landetro.NSM.Engine;

namespace landetro.NSM.CustomProperties
{
    [Serializable]
    public class GenericSSHScript_Check : Check<GenericSSHScript_AllProperties>
    {
        public GenericSSHScript_Check(Guid propertiesId, Guid computerId) : base(propertiesId, computerId)
        {
        }

        protected override void CustomRun(ICheckRunArguments args, CheckResult result)
        {
            SSH.Instance.GenericSSHScript(args, result);
        }
    }
}
