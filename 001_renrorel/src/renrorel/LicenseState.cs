/*
 * Builds a multi-line text report of a license key's state from a LicenseValidator. The first line
 * repeats the key, the second gives Valid, Evaluation, Evaluation expired or Invalid, and a valid
 * key adds lines for the allowed server and workstation counts and for HasConnector.
 */
using System;

namespace renrorel
{
    public static class LicenseState
    {
        public static string GetLicenseState(string key)
        {
            string validMsg = "Key Status : Valid";
            string isEvalMsg = "Key Status : Evaluation";
            string isEvalExpiredMsg = "Key status : Evaluation expired";
            string invalidMsg = "Key Status : Invalid";
            string keyMess = "License key : " + key;

            // Create license validator from key
            LicenseValidator.LicenseValidator validator = new LicenseValidator.LicenseValidator(key);

            // Check if key is valid
            if (validator.IsValid)
            {
                // Expiry is checked only for evaluation keys; a valid non-evaluation key is
                // reported as Valid without looking at IsExpired.
                if (validator.IsEvaluation)
                {
                    if (validator.IsExpired)
                    {
                        keyMess += Environment.NewLine + isEvalExpiredMsg;
                    }
                    else
                    {
                        keyMess += Environment.NewLine + isEvalMsg;
                    }
                }
                else
                {
                    keyMess += Environment.NewLine + validMsg;
                }
            }
            else
            {
                keyMess += Environment.NewLine + invalidMsg;
            }
            // Counts are added for every valid key, expired evaluation keys included; for instance
            // a key allowing 2 servers and 5 workstations adds "2 servers - 5 workstantion".
            if (validator.IsValid)
            {
                keyMess += Environment.NewLine + string.Format("{0} servers - {1} workstantion", validator.ServersAllowed.ToString(), validator.WorkstationsAllowed.ToString());
                keyMess += Environment.NewLine + "Database operations : " + validator.HasConnector.ToString();
            }
            return keyMess;
        }
    }
}
