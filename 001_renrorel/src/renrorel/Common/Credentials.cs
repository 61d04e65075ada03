/*
 * Holds a user name and password that go through Encrypter on every public set and get, so the
 * public setters store only what Encrypter.Encrypt returns. The internal Plain properties read and
 * write those stored fields directly, without Encrypter. This lets code in this assembly copy the
 * stored form as it is, without decrypting it.
 */
using System;
using EncryptionModule;

namespace renrorel.Common
{
    [Serializable]
    public class Credentials
    {
        private string m_userName;
        private string m_password;

        public string UserName
        {
            get
            {
                string val = Encrypter.Decrypt(m_userName);
                return val;
            }
            set
            {
                string val = Encrypter.Encrypt(value);
                m_userName = val;
            }
        }

        public string Password
        {
            get
            {
                string val = Encrypter.Decrypt(m_password);
                return val;
            }
            set
            {
                string val = Encrypter.Encrypt(value);
                m_password = val;
            }
        }
        internal string PlainUserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                m_userName = value;
            }
        }
        internal string PlainPassword
        {
            get
            {
                return m_password;
            }
            set
            {
                m_password = value;
            }
        }
        public Credentials()
        { }
    }
}
