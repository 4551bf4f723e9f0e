using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CommonClass
{
    /// <summary>
    /// cipherText is Base64 of a 16-byte salt, a 16-byte IV and the AES-CBC cipher text; the
    /// 256-bit key comes from the pass phrase and the salt by Rfc2898DeriveBytes (1000 rounds).
    /// A wrong pass phrase or a damaged text throws CryptographicException or FormatException.
    /// </summary>
    public class EncryptDecrypt
    {
        public static string Decrypt(string cipherText, string passPhrase)
        {
            byte[] ArrBytes = Convert.FromBase64String(cipherText);
            byte[] ArrSalt = new byte[16], ArrIV = new byte[16];
            Array.Copy(ArrBytes, 0, ArrSalt, 0, 16);
            Array.Copy(ArrBytes, 16, ArrIV, 0, 16);
            using (Rfc2898DeriveBytes ObjKey = new Rfc2898DeriveBytes(passPhrase, ArrSalt, 1000))
            using (Aes ObjAes = Aes.Create())
            using (ICryptoTransform ObjDecryptor = ObjAes.CreateDecryptor(ObjKey.GetBytes(32), ArrIV))
            {
                return Encoding.UTF8.GetString(ObjDecryptor.TransformFinalBlock(ArrBytes, 32, ArrBytes.Length - 32));
            }
        }
    }
}
