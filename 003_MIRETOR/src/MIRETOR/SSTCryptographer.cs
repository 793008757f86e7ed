/*
 * Encrypts and decrypts strings with TripleDES, taking the key from the MD5 hash of a passphrase
 * and carrying ciphertext as Base64. The one-argument overloads use a passphrase held in a static
 * field, so Key must be set before they are called, and that setting is shared by every caller in
 * the process. Every failure is caught and returned as text starting with "Wrong Input. " instead
 * of being thrown.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MIRETOR
{
    public class SSTCryptographer
    {
        /// <summary>
        /// Only Key can write this field, and it stays null until Key is set. A null passphrase
        /// makes the hashing step throw, which surfaces as the "Wrong Input. " text.
        /// </summary>
        private static string _key;

        public static string Key
        {
            set
            {
                _key = value;
            }
        }
        public static string Encrypt(string strToEncrypt)
        {
            try
            {
                return SSTCryptographer.Encrypt(strToEncrypt, _key);
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }
        public static string Decrypt(string strEncrypted)
        {
            try
            {
                return SSTCryptographer.Decrypt(strEncrypted, _key);
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }
        public static string Encrypt(string strToEncrypt, string strKey)
        {
            try
            {
                TripleDESCryptoServiceProvider objDESCrypto = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider objHashMD5 = new MD5CryptoServiceProvider();
                byte[] byteHash, byteBuff;
                string strTempKey = strKey;
                // MD5 yields 16 bytes, which TripleDES accepts as a two-part key. Characters
                // outside ASCII become '?' before hashing, so passphrases that differ only there
                // give the same key.
                byteHash = objHashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(strTempKey));
                objHashMD5 = null;
                objDESCrypto.Key = byteHash;
                // ECB with the provider's default padding means the same plaintext and passphrase
                // always give the same Base64 output.
                objDESCrypto.Mode = CipherMode.ECB;
                byteBuff = ASCIIEncoding.ASCII.GetBytes(strToEncrypt);
                return Convert.ToBase64String(objDESCrypto.CreateEncryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }
        public static string Decrypt(string strEncrypted, string strKey)
        {
            try
            {
                TripleDESCryptoServiceProvider objDESCrypto = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider objHashMD5 = new MD5CryptoServiceProvider();
                byte[] byteHash, byteBuff;
                string strTempKey = strKey;
                byteHash = objHashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(strTempKey));
                objHashMD5 = null;
                objDESCrypto.Key = byteHash;
                objDESCrypto.Mode = CipherMode.ECB;
                byteBuff = Convert.FromBase64String(strEncrypted);
                // Decoding through ASCII matches the encoding Encrypt used. A wrong passphrase
                // usually fails the padding check and lands in the catch.
                string strDecrypted = ASCIIEncoding.ASCII.GetString(objDESCrypto.CreateDecryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));
                objDESCrypto = null;
                return strDecrypted;
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }
    }
}
