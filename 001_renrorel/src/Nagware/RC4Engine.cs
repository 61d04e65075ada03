using System.Text;

namespace Nagware
{
    /// <summary>
    /// RC4, the stream cipher of the call-home data: Encrypt() enciphers InClearText under EncryptionKey.
    /// </summary>
    public class RC4Engine
    {
        private string m_encryptionKey = "";
        private string m_inClearText = "";

        public string EncryptionKey
        {
            get { return m_encryptionKey; }
            set { m_encryptionKey = value; }
        }

        public string InClearText
        {
            get { return m_inClearText; }
            set { m_inClearText = value; }
        }

        public byte[] Encrypt()
        {
            byte[] key = Encoding.Default.GetBytes(m_encryptionKey);
            byte[] data = Encoding.Default.GetBytes(m_inClearText);

            byte[] s = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                s[i] = (byte)i;
            }
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                Swap(s, i, j);
            }

            byte[] result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                Swap(s, i, j);
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
            }
            return result;
        }

        private static void Swap(byte[] s, int i, int j)
        {
            byte t = s[i];
            s[i] = s[j];
            s[j] = t;
        }
    }
}
