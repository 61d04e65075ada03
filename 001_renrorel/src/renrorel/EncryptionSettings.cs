/*
 * Wraps the stored encryption settings in static properties. The two passwords are kept encrypted
 * in storage and decrypted through EncryptionModule.Encrypter on each read. AnonymizationPassword
 * merges them into one string with ComposePasswords.
 */
using NSESMSettings.NSAdvancedSettings.NSEncryptionSettings;

namespace renrorel
{
    public static class EncryptionSettings
    {
        public static bool AnonymizeData
        {
            get { return O_EncryptionSettings.AnonymizeData; }
            set { O_EncryptionSettings.AnonymizeData = value; }
        }

        public static string Password1
        {
            get { return EncryptionModule.Encrypter.Decrypt(O_EncryptionSettings.Password1); }
            // Values written here are encrypted before being stored, and the getter decrypts them
            // again on every read.
            set { O_EncryptionSettings.Password1 = EncryptionModule.Encrypter.Encrypt(value); }
        }

        public static string Password2
        {
            get { return EncryptionModule.Encrypter.Decrypt(O_EncryptionSettings.Password2); }
            set { O_EncryptionSettings.Password2 = EncryptionModule.Encrypter.Encrypt(value); }
        }

        public static string AnonymizationPassword
        {
            get { return ComposePasswords(Password1, Password2); }
        }

        public static bool HasPassword
        {
            // True when either decrypted password is non-empty.
            get { return !string.IsNullOrEmpty(Password1) || !string.IsNullOrEmpty(Password2); }
        }

        /// <summary>
        /// If password2 is null or empty, password1 is returned unchanged. Otherwise characters are
        /// taken alternately, starting with password1, and the rest of the longer string is
        /// appended. For example, "abc" and "XY" give a, X, b, Y, c, which is "aXbYc".
        /// </summary>
        public static string ComposePasswords(string password1, string password2)
        {
            if (string.IsNullOrEmpty(password2))
            {
                return password1;
            }

            var composedPwd = password1;
            var composedKey = password2;

            var mergedPwd = "";

            // Each pass takes at most one character from each string. The loop stops only when
            // both are used up.
            while (composedPwd.Length > 0 || composedKey.Length > 0)
            {
                if (composedPwd.Length > 0)
                {
                    mergedPwd += composedPwd[0];
                    composedPwd = composedPwd.Substring(1);
                }
                if (composedKey.Length > 0)
                {
                    mergedPwd += composedKey[0];
                    composedKey = composedKey.Substring(1);
                }
            }

            return mergedPwd;
        }
    }
}
