/*
 * Turns a string into Base64 text encrypted with Rijndael and back, for the secrets the settings
 * classes save. The key and IV are derived with PasswordDeriveBytes from a pass text built by
 * Text() and a fixed salt, so every call and every run uses the same pair. The internal Encrypt
 * and Decrypt feed the string overloads, which handle text encoding and key derivation. Those call
 * the byte overloads that run the CryptoStream.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace PDFSign
{
    class Crypting
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

        /// <summary>
        /// Builds the 64-character pass text deterministically from two fixed seeds that advance
        /// each step, so Encrypt and Decrypt obtain the same text without storing it.
        /// </summary>
        private static string Text()
        {
            char[] t = new char[64];
            int c1 = 37;
            int c2 = 101;
            for (int i = 0; i < 64; i++)
            {
                t[i] = (char)(32 + ((c1 * c1 + c1 + c2 + 17) % 32));
                c1 += (2 * c2) % 331;
                c2 += (2 * c1) % 133;
            }
            return new string(t);
        }

        internal static string Encrypt(string s)
        {
            return Encrypt(s, Text());
        }

        internal static string Decrypt(string s)
        {
            return Decrypt(s, Text());
        }

        private static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            if (ms == null) return null;

            // Default Rijndael settings apply (CBC mode, PKCS7 padding). The 32-byte key gives a
            // 256-bit key, and the 16-byte IV matches the 128-bit block size.
            Rijndael alg = Rijndael.Create();

            // Set the secret key for the algorithm.
            alg.Key = Key;
            alg.IV = IV;

            // Create the output stream for writing encrypted data.
            CryptoStream cs = new CryptoStream(ms,
                alg.CreateEncryptor(), CryptoStreamMode.Write);

            // Write the encrypted message.
            cs.Write(clearData, 0, clearData.Length);
            // Closing flushes the final padded block into ms. ToArray still works after the
            // MemoryStream is closed along with cs.
            cs.Close();

            // Get the encrypted array of bytes.
            byte[] encryptedStream = ms.ToArray();

            // Return the encrypted array.
            return encryptedStream;
        }

        private static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();

            // Create the symmetric algorithm and set it to the same options
            // as the encryption algorithm.
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms,
                alg.CreateDecryptor(), CryptoStreamMode.Write);

            // Write the decrypted message.
            cs.Write(cipherData, 0, cipherData.Length);
            // Close processes the last block and its padding, so a padding mismatch from a wrong
            // key or altered data throws CryptographicException here.
            cs.Close();

            // Get the decrypted array of bytes.
            byte[] decryptedStream = ms.ToArray();

            // Return the decrypted array.
            return decryptedStream;
        }

        private static string Encrypt(string clearText, string Password)
        {
            // Null or empty input maps to "", and Decrypt maps "" back to "", so empty secrets
            // round-trip without encryption.
            if (string.IsNullOrEmpty(clearText)) { return ""; }

            // Encodes as UTF-16 little-endian bytes, which Decrypt must decode with the same
            // Encoding.Unicode.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, Salt);
            // Successive GetBytes calls continue one derived stream, so the key is the first 32
            // bytes and the IV the next 16. Decrypt repeats the same order to get the same pair.
            byte[] cipherText = Encrypt(clearBytes,
                    pdb.GetBytes(32), pdb.GetBytes(16));
            if (cipherText == null) return "";
            return Convert.ToBase64String(cipherText);
        }

        private static string Decrypt(string cipherText, string Password)
        {
            if (string.IsNullOrEmpty(cipherText)) { return ""; }

            // Throws FormatException if the stored text is not Base64.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, Salt);
            byte[] decryptedData = Decrypt(cipherBytes,
                pdb.GetBytes(32), pdb.GetBytes(16));

            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }
    }
}
