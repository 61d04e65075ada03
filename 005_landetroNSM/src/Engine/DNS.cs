/*
 * Runs a DNS check: it reads the host, record type, comma-separated expected values and matching
 * rule from the check's custom properties, queries the record through DnsRequest, and collects the
 * string form of every returned record. The expected and returned sets are then compared under one
 * of four rules. The outcome and the returned values, or the exception message, go to the
 * CheckResult through SetEndMessage. ContainsString does every match as a case-insensitive
 * substring test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DLib;
using landetro.NSM.CustomProperties;

namespace landetro.NSM.Engine
{
    /// <summary>
    /// Holds nothing but a lazily created single instance; the private constructor leaves Instance
    /// as the only way to get one, and it is built on first read.
    /// </summary>
    public class SOCKET
    {
        private SOCKET()
        {
        }
        private static SOCKET __instance = null;

        public static SOCKET Instance
        {
            get
            {
                if (__instance == null)
                    __instance = new SOCKET();

                return __instance;
            }
        }
    }

    public class DNS : BaseEngine
    {
        /// <summary>
        /// Created when the type is first used; with the private constructor this is the only DNS
        /// instance.
        /// </summary>
        public static readonly DNS Instance = new DNS();

        private DNS()
        {
        }

        public void DNSServer(landetro.NSM.Checks.ICheckRunArguments args, landetro.NSM.Checks.CheckResult result)
        {
            // The as-cast gives null when the custom properties are of another type, and the next
            // line then throws before the try block, so the CheckResult is not set in that case.
            var actualProperties = args.AllProperties.CustomPropertiesObject as landetro.NSM.CustomProperties.DNSServer_CustomProperties;
            string hostOrDomain = actualProperties.HostOrDomainToQuery;
            var type = actualProperties.DNSRecordType;
            string recordValues = actualProperties.RecordValues;
            var interpType = actualProperties.InterpretationType;

            // Starts true and each rule below overwrites it, except FindAnyFailIfOtherFound, which
            // leaves it true when no expected values were given because its loop never runs.
            bool isOK = true;

            string returnDetailsMessage;
            try
            {
                var origValues = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
                if (!string.IsNullOrWhiteSpace(recordValues))
                {
                    foreach (var value in recordValues.Split(','))
                    {
                        string v = value;
                        origValues[v.Trim()] = null;
                    }
                }

                var req = new DNSLookupOP.DnsApiLib.DnsRequest(hostOrDomain) { TreatAsFQDN = true, BypassCache = true };
                var ret = req.GetResponse(type);

                // Returned records are deduplicated case-insensitively, while origReturnedValues
                // keeps them one per line in query order for the details message.
                var returnedDict = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
                string origReturnedValues = string.Empty;
                foreach (var ip in ret.GetRecords(type))
                {
                    if (ip == null)
                        continue;
                    string ipStr = ip.ToString();
                    returnedDict[ipStr] = null;

                    origReturnedValues += ipStr + Environment.NewLine;
                }
                returnDetailsMessage = origReturnedValues;

                // ContainsString sets this to the returned key that matched, so the removals below
                // delete the actual returned entry rather than the expected text.
                string containsWhatKey = string.Empty;

                switch (interpType)
                {
                    // Passes as soon as any expected value is found; extra returned records are
                    // ignored.
                    case InterpretationTypes.FindAnyIgnoreOther:
                        isOK = false;
                        foreach (string v in origValues.Keys)
                        {
                            if (ContainsString(v, returnedDict, ref containsWhatKey))
                            {
                                isOK = true;
                                break;
                            }
                        }
                        break;
                    // Each matched returned record is removed, and the check passes only if
                    // something matched and no returned record is left; expected "a" with returned
                    // {"a","b"} leaves "b" and fails.
                    case InterpretationTypes.FindAnyFailIfOtherFound:
                        bool foundAny = false;
                        foreach (string v in origValues.Keys)
                        {
                            if (ContainsString(v, returnedDict, ref containsWhatKey))
                            {
                                foundAny = true;
                                returnedDict.Remove(containsWhatKey);
                            }
                            isOK = foundAny && returnedDict.Count == 0;
                        }
                        break;

                    // Loops over a copy of the keys because matched values are removed from
                    // origValues inside the loop; passes when every expected value matched.
                    case InterpretationTypes.FindAllIgnoreOther:
                        foreach (string v in origValues.Keys.ToArray())
                        {
                            if (ContainsString(v, returnedDict, ref containsWhatKey))
                            {
                                origValues.Remove(v);
                            }
                        }
                        isOK = origValues.Count == 0;
                        break;
                    // Both sides must be used up: every expected value matched and every returned
                    // record was claimed. Expected {"a","b"} with returned {"a","b","c"} leaves
                    // "c" and fails.
                    case InterpretationTypes.FindAllFailIfOtherFound:
                        foreach (string v in origValues.Keys.ToArray())
                        {
                            if (ContainsString(v, returnedDict, ref containsWhatKey))
                            {
                                returnedDict.Remove(containsWhatKey);
                                origValues.Remove(v);
                            }
                        }
                        isOK = origValues.Count == 0 && returnedDict.Count == 0;
                        break;
                    default:
                        throw new NotImplementedException(interpType.ToString());
                }

            }
            catch (Exception ex)
            {
                // Any failure in the query or matching, including an unknown rule, fails the check
                // and reports the exception message both as the error and as the details.
                isOK = false;
                returnDetailsMessage = ex.Message;

                result.SetErrorOcurred(ex.Message);
            }

            result.SetEndMessage(isOK, returnDetailsMessage);
        }

        private bool ContainsString(string s, Dictionary<string, object> list, ref string foundedKey)
        {
            foreach (string k in list.Keys)
            {
                if (k.ToLowerInvariant().Contains(s.ToLowerInvariant()))
                {
                    foundedKey = k;
                    return true;
                }
            }
            return false;
        }
    }

}
