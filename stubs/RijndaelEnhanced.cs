// Stand-in for the RijndaelEnhanced helper class, which no registry serves: AES (Rijndael)
// encryption of a string with a key derived from the pass phrase and the 16-character init
// vector, as Base64. Text not made with the same pass phrase does not decrypt: it throws.
using System;
using System.Security.Cryptography;
using System.Text;

namespace telleVik
{
    public class RijndaelEnhanced
    {
        private byte[] keyBytes;
        private byte[] initVectorBytes;

        public RijndaelEnhanced(string passPhrase, string initVector)
        {
            initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            keyBytes = new Rfc2898DeriveBytes(passPhrase, initVectorBytes, 1000).GetBytes(32);
        }

        public string Encrypt(string plainText)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            using (Rijndael rijndael = Rijndael.Create())
            {
                byte[] cipherBytes = rijndael.CreateEncryptor(keyBytes, initVectorBytes).TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                return Convert.ToBase64String(cipherBytes);
            }
        }

        public string Decrypt(string cipherText)
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Rijndael rijndael = Rijndael.Create())
            {
                byte[] plainBytes = rijndael.CreateDecryptor(keyBytes, initVectorBytes).TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
                return Encoding.UTF8.GetString(plainBytes);
            }
        }
    }
}
