/*
 * Checks that read a computer's registry through WMI (StdRegProv in root\default): whether the
 * Windows firewall is on for the chosen profiles, and whether applications are installed (the
 * display names of the uninstall keys).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using landetro.NSM.Checks;
using landetro.NSM.CustomProperties;

namespace landetro.NSM.Engine
{
    public class WMIRegistry : BaseEngine
    {
        public static readonly WMIRegistry Instance = new WMIRegistry();

        const uint HKEY_LOCAL_MACHINE = 0x80000002;
        const string FIREWALL_POLICY_KEY = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\";
        static readonly string[] UNINSTALL_KEYS =
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
        };

        private WMIRegistry()
        {
        }

        public void MSFirewallNotEnabled(ICheckRunArguments args, CheckResult result)
        {
            var cp = args.AllProperties.CustomPropertiesObject as MSFirewallNotEnabled_CustomProperties;
            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            var profiles = new List<string>();
            if (cp.CheckDomainProfile)
                profiles.Add("DomainProfile");
            if (cp.CheckPublicProfile)
                profiles.Add("PublicProfile");
            if (cp.CheckStandardProfile)
                profiles.Add("StandardProfile");

            using (var registry = OpenRegistry(computer))
            {
                var disabled = profiles.Where(p => GetDWORDValue(registry, FIREWALL_POLICY_KEY + p, "EnableFirewall") != 1).ToList();
                if (disabled.Count == 0)
                    result.SetEndMessage(true, Ex.Translate("The firewall is enabled"));
                else
                    result.SetEndMessage(false, Ex.Translate("The firewall is not enabled: {0}", string.Join(", ", disabled)));
            }
        }

        public void InstalledApplications(ICheckRunArguments args, CheckResult result)
        {
            var cp = args.AllProperties.CustomPropertiesObject as InstalledApplications_CustomProperties;
            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            // "ISA " keeps its space inside the quotes.
            var signatures = (cp.ApplicationSignatures ?? string.Empty).Split(',')
                .Select(s => s.Trim())
                .Select(s => s.Length > 1 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s)
                .Where(s => s.Length != 0)
                .ToList();

            var installed = new List<string>();
            using (var registry = OpenRegistry(computer))
            {
                foreach (string key in UNINSTALL_KEYS)
                {
                    foreach (string subKey in EnumKey(registry, key))
                    {
                        string name = GetStringValue(registry, key + "\\" + subKey, "DisplayName");
                        if (!string.IsNullOrWhiteSpace(name))
                            installed.Add(name);
                    }
                }
            }

            var found = signatures.Where(s => installed.Any(a => a.IndexOf(s, StringComparison.InvariantCultureIgnoreCase) >= 0)).ToList();
            bool successfully = cp.OperationType == CheckInstalledApplicationsOperationTypes.All
                ? signatures.Count != 0 && found.Count == signatures.Count
                : found.Count != 0;
            string message = found.Count == 0
                ? Ex.Translate("No application found")
                : Ex.Translate("Applications found: {0}", string.Join(", ", found));
            result.SetEndMessage(successfully, message);
        }

        static ManagementClass OpenRegistry(ComputerInfoWrapper computer)
        {
            var scope = new ManagementScope("\\\\" + computer.Name + "\\root\\default", Ex.GetConnectionOptions(computer));
            scope.Connect();
            return new ManagementClass(scope, new ManagementPath("StdRegProv"), null);
        }

        static ManagementBaseObject Invoke(ManagementClass registry, string method, string key, string valueName)
        {
            var inParameters = registry.GetMethodParameters(method);
            inParameters["hDefKey"] = HKEY_LOCAL_MACHINE;
            inParameters["sSubKeyName"] = key;
            if (valueName != null)
                inParameters["sValueName"] = valueName;
            var outParameters = registry.InvokeMethod(method, inParameters, null);
            return Convert.ToUInt32(outParameters["ReturnValue"]) == 0 ? outParameters : null;
        }

        static uint? GetDWORDValue(ManagementClass registry, string key, string valueName)
        {
            var outParameters = Invoke(registry, "GetDWORDValue", key, valueName);
            return outParameters == null ? (uint?)null : Convert.ToUInt32(outParameters["uValue"]);
        }

        static string GetStringValue(ManagementClass registry, string key, string valueName)
        {
            var outParameters = Invoke(registry, "GetStringValue", key, valueName);
            return outParameters == null ? null : outParameters["sValue"] as string;
        }

        static string[] EnumKey(ManagementClass registry, string key)
        {
            var outParameters = Invoke(registry, "EnumKey", key, null);
            return (outParameters == null ? null : outParameters["sNames"] as string[]) ?? new string[0];
        }
    }
}
