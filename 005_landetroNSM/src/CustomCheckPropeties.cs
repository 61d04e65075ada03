/*
 * Base for custom-check settings that adds test connection credentials, used to build a
 * ComputerInfoWrapper for a trial run and to start that run through the parent settings object.
 * Each credential lives in a private field instead of the BaseClass dictionary, so it raises only
 * its own change notification, not NoError, and is left out of SaveState, RestoreState and
 * CopyData. The password and key passphrase are held twice: the plain property is not a data
 * member and encrypts into a companion property that is, and setting that companion decrypts back
 * into the plain field.
 */
using System;
using System.Linq.Expressions;
using System.Management;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;
using landetro.NSM.Properties;
using System.Resources;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using DLibCommon;
using renrorel;
using monitorop;
using renrorel.ComputersSettings;

namespace landetro.NSM
{
    [DataContract, Serializable]
    public abstract class CustomCheckPropeties : CheckPropeties
    {
        private string _TestHostName = null;
        private string _TestUserName = null;
        private string _testPassword = null;
        private string _testEncryptedPassword = string.Empty;
        private string _privateKeyHost = null;
        private string _privateKeyUserName = null;
        private string _privateKey = null;
        private string _keyPassPhrasse = null;
        private string _keyPassPhrasseEncrypted = string.Empty;

        protected CustomCheckPropeties()
        {
        }
        public string DumpProperties()
        {
            BaseClass obj = this as BaseClass;
            return Ex.DumpProperties(obj, "", null);
        }

        /// <summary>
        /// Guid.Empty selects the test credentials on this object; any other id is looked up with
        /// ComputersManagerWrapper.GetComputerById, and an id it cannot find yields null.
        /// </summary>
        public ComputerInfoWrapper GetComputerInfo(Guid id)
        {
            if (id == Guid.Empty)
            {
                var computerInfo = new ComputerInfo { Name = TestHostName, UserName = TestUserName, Password = TestPassword };
                // In private-key mode the host name is replaced by PrivateKeyHost and the SSH
                // user, key and passphrase are added; the user name and password from the test
                // fields stay set.
                if (IsPrivaterKeyTest)
                {
                    computerInfo.Name = PrivateKeyHost;
                    computerInfo.SSHUserName = PrivateKeyUserName;
                    computerInfo.PrivateKey = PrivateKey;
                    computerInfo.KeyPassphrase = KeyPassPhrasse;
                }
                return new ComputerInfoWrapper(computerInfo);
            }
            var computer = ComputersManagerWrapper.GetComputerById(id);
            return computer == null ? null : new ComputerInfoWrapper(computer);
        }

        #region Test
        /// <summary>
        /// Runs a test on the parent settings object with a check created for Guid.Empty; any
        /// exception, including one from a parent that is null or not an ICheckAllProperties, is
        /// logged rather than thrown.
        /// </summary>
        public void TestWithTestProperties()
        {
            try
            {
                var allProps = (this as IChild).Parent as ICheckAllProperties;
                allProps.CreateCheck(Guid.Empty).TestWithTestProperties(allProps as AllProperties);
            }
            catch (Exception exp)
            {
                NSMLog.LogException(exp);
            }
        }

        [DataMember, SkipDump]
        public string TestHostName
        {
            get
            {
                return _TestHostName;
            }
            set
            {
                // The equality check stops a repeated assignment from raising a change.
                if (_TestHostName == value)
                    return;
                _TestHostName = value;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => TestHostName));
            }
        }

        [DataMember, SkipDump]
        public string TestUserName
        {
            get
            {
                return _TestUserName;
            }
            set
            {
                if (_TestUserName == value)
                    return;
                _TestUserName = value;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => TestUserName));
            }
        }

        /// <summary>
        /// Not marked DataMember, so data contract serialization carries only
        /// TestEncryptedPassword.
        /// </summary>
        [NoDataMember, SkipDump]
        public string TestPassword
        {
            get
            {
                return _testPassword;
            }
            set
            {
                if (_testPassword == value)
                    return;
                _testPassword = value;
                // Each new plain value is encrypted at once, keeping the encrypted companion in
                // step.
                string encrypted = EncryptionModule.Encrypter.Encrypt(value);
                if (encrypted != _testEncryptedPassword)
                    _testEncryptedPassword = encrypted;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => TestPassword));
            }
        }

        [DataMember, SkipDump]
        public string TestEncryptedPassword
        {
            get
            {
                return _testEncryptedPassword;
            }
            // Writes the plain field directly instead of calling the TestPassword setter, so
            // nothing is re-encrypted; a TestPassword change is raised only when the decrypted
            // text differs. Deserializing this data member restores the plain password.
            set
            {
                _testEncryptedPassword = value;
                string decrypted = EncryptionModule.Encrypter.Decrypt(value);
                if (decrypted != TestPassword)
                {
                    _testPassword = decrypted;
                    ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => TestPassword));
                }
            }
        }

        /// <summary>
        /// Auto-property outside the dictionary and not a data member; it only chooses which branch
        /// GetComputerInfo takes.
        /// </summary>
        [NoDataMember, SkipDump]
        public bool IsPrivaterKeyTest { get; set; }

        [DataMember, SkipDump]
        public string PrivateKeyHost
        {
            get
            {
                return _privateKeyHost;
            }
            set
            {
                if (_privateKeyHost == value)
                    return;
                _privateKeyHost = value;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => PrivateKeyHost));
            }
        }

        [DataMember, SkipDump]
        public string PrivateKeyUserName
        {
            get
            {
                return _privateKeyUserName;
            }
            set
            {
                if (_privateKeyUserName == value)
                    return;
                _privateKeyUserName = value;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => PrivateKeyUserName));
            }
        }

        [DataMember, SkipDump]
        public string PrivateKey
        {
            get
            {
                return _privateKey;
            }
            set
            {
                if (_privateKey == value)
                    return;
                _privateKey = value;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => PrivateKey));
            }
        }

        /// <summary>
        /// Kept out of data members like TestPassword; its encrypted form in
        /// KeyPassPhrasseEncrypted is what gets serialized.
        /// </summary>
        [NoDataMember, SkipDump]
        public string KeyPassPhrasse
        {
            get
            {
                return _keyPassPhrasse;
            }
            set
            {
                if (_keyPassPhrasse == value)
                    return;
                _keyPassPhrasse = value;
                string encrypted = EncryptionModule.Encrypter.Encrypt(value);
                if (encrypted != _keyPassPhrasseEncrypted)
                    _keyPassPhrasseEncrypted = encrypted;
                ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => KeyPassPhrasse));
            }
        }

        [DataMember, SkipDump]
        public string KeyPassPhrasseEncrypted
        {
            get
            {
                return _keyPassPhrasseEncrypted;
            }
            // Mirrors TestEncryptedPassword: decrypts into the plain field directly and raises a
            // KeyPassPhrasse change only when the text differs.
            set
            {
                _keyPassPhrasseEncrypted = value;
                string decrypted = EncryptionModule.Encrypter.Decrypt(value);
                if (decrypted != KeyPassPhrasse)
                {
                    _keyPassPhrasse = decrypted;
                    ((IExNotifyPropertyChanged)this).RaisePropertyChanged(Ex.N(() => KeyPassPhrasse));
                }
            }
        }
        #endregion
    }
}
