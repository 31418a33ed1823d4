using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace renteBex.Actions.Email
{
	class Crypting
	{
		internal Crypting()
		{
		}

		string Text()
		{
			char[] pwd = new char[64];

			int a, b, c;
			
			a = 37;
			b = 101;

			for(int cnt=0;cnt<64;cnt++)
			{
				// Each character is (value % 32) + 32, so all 64 characters fall in the range 32
				// to 63, and the same fixed sequence is produced on every call. This lets Crypt
				// and Decrypt agree.
				pwd[cnt] = (char)((a*a + a + b + 17) % 32 + 32);

				// The % binds before +, so only 2*b is reduced and a keeps growing. b is updated
				// from the new a, so these two lines must stay in this order.
				a = a+2*b % 331;
				b = b+2*a % 133;
			}

			return new string(pwd);
		}

		internal string Crypt(string s)
		{
			return Encrypt(s,Text());
		}
		internal string Decrypt(string s)
		{
			return Decrypt(s, Text());
		}

		private byte[] Encrypt(byte[] clearData,byte[] Key, byte[] IV)
		{
			// Create a MemoryStream that is going to accept the encrypted bytes 
			MemoryStream ms = new MemoryStream(); 

			// Create a symmetric algorithm. 
            Rijndael alg = Rijndael.Create();

			// Now set the key and the IV. 
			alg.Key = Key;
			alg.IV = IV;

			// Create a CryptoStream through which we are going to be writing the encrypted bytes. 
			CryptoStream cs = new CryptoStream(ms,alg.CreateEncryptor(),CryptoStreamMode.Write);

			// Write the encrypted bytes to ms. 
			cs.Write(clearData,0,clearData.Length);
			// Close flushes the final padded block. ms.ToArray still works after the stream is
			// closed.
			cs.Close(); 

			// Get the encrypted array of bytes.
			return ms.ToArray(); 
		}

		private byte[] Decrypt(byte[] cipherData, byte[] Key,byte[] IV)
		{
			// We are going to write the decrypted bytes to ms. 
			MemoryStream ms = new MemoryStream();
        
			// Create a symmetric algorithm and initialize it the same way as the encrypt method.
            Rijndael alg = Rijndael.Create();

			// Set the Key and the IV. 
			alg.Key = Key;
			alg.IV = IV;

			// Create a CryptoStream. Note that we are using the CryptoStreamMode.Write enum value this time, since now we
			// are going to decrypt.

			CryptoStream cs = new CryptoStream(ms,alg.CreateDecryptor(),CryptoStreamMode.Write);

			// Write the decrypted data to ms. 
			cs.Write(cipherData,0,cipherData.Length);
			cs.Close();
        
			// Get the decrypted array of bytes.
			return ms.ToArray();
		}

		private string Encrypt(string clearText, string Password)
		{	
			// Get our parameters into byte arrays. 
			byte[] ClearBytes =	System.Text.Encoding.Unicode.GetBytes(clearText);
			
			// The Salt byte array must never be less then 8 bytes.
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

			// The first 32 derived bytes become the key and the next 16 become the IV. Decrypt
			// must request them in the same order.
			byte[] CryptedBytes = Encrypt(ClearBytes,pdb.GetBytes(32),pdb.GetBytes(16));
			if(CryptedBytes == null)
				return "";

			// To convert into string that can be stored in the executable specification
			// we need to convert to a base 64 string
			return System.Convert.ToBase64String(CryptedBytes);
		} 

		private string Decrypt(string cipherText, string Password)
		{
			// Input that is not valid Base64 throws a FormatException here.
			byte[] CryptedBytes = System.Convert.FromBase64String(cipherText);

			// The Salt byte array must never be less then 8 bytes.
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

			byte[] ClearBytes = Decrypt(CryptedBytes,pdb.GetBytes(32),pdb.GetBytes(16));
	
			return System.Text.Encoding.Unicode.GetString(ClearBytes);
		}
	}
}
