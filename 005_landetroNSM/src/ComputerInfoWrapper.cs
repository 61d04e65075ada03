/*
 * A computer as a check connects to it: its name and the credentials to use, its group's when the
 * computer inherits them.
 */
using System;
using renrorel.ComputersSettings;

namespace landetro.NSM
{
    public class ComputerInfoWrapper
    {
        readonly ComputerInfo _computer;

        public ComputerInfoWrapper(ComputerInfo computer)
        {
            _computer = computer;
        }

        public string Name
        {
            get { return _computer.Name; }
        }

        public string UserName
        {
            get
            {
                var group = CredentialsGroup;
                return group == null ? _computer.UserName : group.UserName;
            }
        }

        public string Password
        {
            get
            {
                var group = CredentialsGroup;
                return group == null ? _computer.Password : group.Password;
            }
        }

        public string SSHUser
        {
            get { return _computer.SSHUserName; }
        }

        /// <summary>
        /// Path of the private key file.
        /// </summary>
        public string SSHPrivateKey
        {
            get { return _computer.PrivateKey; }
        }

        public string SSHKeyPassphrase
        {
            get { return _computer.KeyPassphrase; }
        }

        ComputerGroupInfo CredentialsGroup
        {
            get
            {
                if (!_computer.InheritCredentials)
                    return null;
                return ComputersManagerWrapper.GetGroup(_computer);
            }
        }
    }
}
