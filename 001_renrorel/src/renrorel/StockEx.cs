/*
 * Symmetric string encryption and decryption. A key is derived from a pass phrase, salt, hash
 * algorithm name and iteration count with PasswordDeriveBytes, then used with Rijndael in CBC mode
 * and the given initialisation vector. SetData turns UTF-8 text into Base64 ciphertext; GetData
 * reverses it and succeeds only when every one of the six key parameters matches those used to
 * encrypt. Streams are opened and closed within each call, and no key material is kept between
 * calls.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace renrorel
{
    public class StockEx
    {
        #region "暗号化・復号化処理"
        /// <summary>
        /// 文字列を暗号化する
        /// </summary>
        /// <param name="plainText">暗号化対象となる文字列</param>
        /// <param name="passPhrase">初期パスワード文字列</param>
        /// <param name="saltValue">ソルト（塩胡椒）</param>
        /// <param name="hashAlgorithm">キー生成に使うハッシュアルゴリズム名</param>
        /// <param name="passwordIterations">暗号化するときに何回ハッシュをするか</param>
        /// <param name="initVector">初期化ベクトル</param>
        /// <param name="keySize">キーのサイズ／ビット長</param>
        /// <returns>暗号化したString値</returns>
        public static string SetData(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            System.Text.Encoding EncodingAscii = System.Text.Encoding.ASCII;
            System.Text.Encoding EncodingUTF8 = System.Text.Encoding.UTF8;

            // The IV string is read as ASCII, one byte per character; with Rijndael's default
            // 128-bit block it must yield exactly 16 bytes, or CreateEncryptor throws.
            byte[] InitVectorBytes = EncodingAscii.GetBytes(initVector);
            byte[] SaltValue = EncodingAscii.GetBytes(saltValue);
            byte[] PlainTextBytes = EncodingUTF8.GetBytes(plainText);
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(passPhrase, SaltValue, hashAlgorithm, passwordIterations);
            // keySize is in bits and divided by 8 for bytes: 256 gives a 32-byte key. Rijndael
            // accepts only 128, 192 or 256.
            byte[] KeyBytes = SecretKey.GetBytes(keySize / 8);
            RijndaelManaged SymmetricKey = new RijndaelManaged();
            SymmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform Encryptor = SymmetricKey.CreateEncryptor(KeyBytes, InitVectorBytes);
            MemoryStream MemoryStream = new MemoryStream();
            CryptoStream CryptoStream = new CryptoStream(MemoryStream, Encryptor, CryptoStreamMode.Write);
            CryptoStream.Write(PlainTextBytes, 0, PlainTextBytes.Length);
            // Writes the final block with padding (PKCS7 by default); without this the last
            // partial block would be missing from the output. Five UTF-8 bytes of plaintext give
            // 16 bytes of ciphertext, which Base64 turns into 24 characters.
            CryptoStream.FlushFinalBlock();
            byte[] CipherTextBytes = MemoryStream.ToArray();
            MemoryStream.Close();
            CryptoStream.Close();
            string CipherText = Convert.ToBase64String(CipherTextBytes);
            return CipherText;
        }

        /// <summary>
        /// 暗号化された文字列を復号化する
        /// </summary>
        /// <param name="cipherText">復号化対象となる文字列</param>
        /// <param name="passPhrase">初期パスワード文字列</param>
        /// <param name="saltValue">ソルト（塩胡椒）</param>
        /// <param name="hashAlgorithm">キー生成に使うハッシュアルゴリズム名</param>
        /// <param name="passwordIterations">暗号化するときに何回ハッシュをするか</param>
        /// <param name="initVector">初期化ベクトル</param>
        /// <param name="keySize">キーのサイズ／ビット長</param>
        /// <returns>復号化したString値</returns>
        public static string GetData(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            // An empty input comes back as the empty string without any key derivation; SetData,
            // in contrast, encrypts an empty string to one full padding block.
            if (cipherText.Length == 0)
                return cipherText;

            System.Text.Encoding EncodingAscii = System.Text.Encoding.ASCII;
            System.Text.Encoding EncodingUTF8 = System.Text.Encoding.UTF8;

            byte[] InitVectorBytes = EncodingAscii.GetBytes(initVector);
            byte[] SaltValue = EncodingAscii.GetBytes(saltValue);
            // Throws FormatException if the input is not valid Base64.
            byte[] CipherTextBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(passPhrase, SaltValue, hashAlgorithm, passwordIterations);
            byte[] KeyBytes = SecretKey.GetBytes(keySize / 8);
            RijndaelManaged SymmetricKey = new RijndaelManaged();
            SymmetricKey.Mode = CipherMode.CBC;
            ICryptoTransform Decryptor = SymmetricKey.CreateDecryptor(KeyBytes, InitVectorBytes);
            MemoryStream MemoryStream = new MemoryStream(CipherTextBytes);
            CryptoStream CryptoStream = new CryptoStream(MemoryStream, Decryptor, CryptoStreamMode.Read);
            // Padding means the plaintext is never longer than the ciphertext, so a buffer the
            // size of the ciphertext always has room.
            byte[] PlainTextBytes = new byte[CipherTextBytes.Length];
            int DecryptedByteCount = 0;
            int ReadCount;
            // Read can return fewer bytes than requested, so it is called until it returns 0. The
            // running total becomes the true plaintext length with padding removed, and only that
            // many bytes are decoded below.
            while ((ReadCount = CryptoStream.Read(PlainTextBytes, DecryptedByteCount, PlainTextBytes.Length - DecryptedByteCount)) > 0)
                DecryptedByteCount += ReadCount;
            MemoryStream.Close();
            CryptoStream.Close();
            string PlainText = EncodingUTF8.GetString(PlainTextBytes, 0, DecryptedByteCount);
            return PlainText;
        }
        #endregion
    }
}
