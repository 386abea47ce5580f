using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace KetNoiDuLieu
{
    // Helpers of the data connection: the database password's decryption and the backup file's compression.
    public static class KetNoiDuLieu
    {
        // Decrypts a Base64 TripleDES text with the MD5 hash of the key; a text that is not such a cipher
        // text is taken as the password itself.
        public static string Decrypt(string cipherText, string key)
        {
            try
            {
                using (MD5 md5 = MD5.Create())
                using (TripleDES des = TripleDES.Create())
                {
                    des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.PKCS7;
                    byte[] data = Convert.FromBase64String(cipherText);
                    return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return cipherText;
            }
            catch (CryptographicException)
            {
                return cipherText;
            }
        }

        // Writes a GZip-compressed copy of the source file to the destination; false when either file fails.
        public static bool CompressFile(string sourceFile, string destinationFile)
        {
            try
            {
                using (FileStream source = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (FileStream destination = File.Create(destinationFile))
                using (GZipStream zip = new GZipStream(destination, CompressionMode.Compress))
                {
                    source.CopyTo(zip);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
