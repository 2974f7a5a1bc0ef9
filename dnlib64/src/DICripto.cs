/*
 * Builds and checks Triple DES–encrypted, Base64 key strings. Each public operation calls Init
 * with the passphrase that gpd assembles, runs Encrypt or Decrypt through the shared td provider,
 * then calls Final, so Encrypt and Decrypt work only between those calls. gcu joins five fields
 * with '-' and encrypts them, and gcd encrypts key1 and HDId joined with '+'. gpr returns one
 * '-'-separated field of the decrypted key1, but only when key2 equals gcd(key1, HDId). gpo
 * compares such a field with an expected value and returns a status code.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Collections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace dnlib64
{
	public sealed class DICripto
	{
		private const string sep1 = "-";
		private const string sep2 = "+";

		/// <summary>
		/// Set by Init and nulled by Final, so calling Encrypt or Decrypt outside that pair throws
		/// NullReferenceException.
		/// </summary>
		private TripleDESCryptoServiceProvider td;
		private void Init(string key)
		{
			td = new TripleDESCryptoServiceProvider();
			// With the default sizes, KeySize 192 bits gives a 24-byte key and BlockSize 64 bits
			// gives an 8-byte IV.
			td.Key = TruncateHash(key, (int)(td.KeySize / 8));
			td.IV = TruncateHash("", (int)(td.BlockSize / 8));
		}
		private void Final()
		{
			td.Clear();
			td = null;
		}
		private byte[] TruncateHash(string key, int length)
		{
			SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
			//Hash the key.


			byte[] keyBytes = Encoding.Unicode.GetBytes(key);

			byte[] hash = sha1.ComputeHash(keyBytes);

			//Truncate or pad the hash.
			hash = (byte[]) Utils.CopyArray(hash, new byte[length - 1 + 1]);
			return hash;

		}

		public string Encrypt(string plaintext)
		{
			//Convert the plaintext string to a byte array.
			byte[] plaintextBytes = Encoding.Unicode.GetBytes(plaintext);
			//Create the stream.
			MemoryStream ms = new MemoryStream();
			//Create the encoder to write to the stream.
			CryptoStream encStream = new CryptoStream(ms, td.CreateEncryptor(), CryptoStreamMode.Write);

			//Use the crypto stream to write the byte array to the stream.
			encStream.Write(plaintextBytes, 0, plaintextBytes.Length);
			// Writes the padded last block; without it ms would lack the end of the ciphertext.
			encStream.FlushFinalBlock();
			//Convert the encrypted stream to a printable string.
			return Convert.ToBase64String(ms.ToArray());
		}
		public string Decrypt(string encryptedtext)
		{
			//Convert the encrypted text string to a byte array.
			byte[] encryptedBytes = Convert.FromBase64String(encryptedtext);

			//Create the stream.
			MemoryStream ms = new MemoryStream();
			//Create the decoder to write to the stream.
			CryptoStream decStream = new CryptoStream(ms, td.CreateDecryptor(), CryptoStreamMode.Write);

			//Use the crypto stream to write the byte array to the stream.
			decStream.Write(encryptedBytes, 0, encryptedBytes.Length);
			// Decrypts and strips the padding of the last block; text made under another key or IV
			// usually fails here with CryptographicException.
			decStream.FlushFinalBlock();

			//Convert the plaintext stream to a string.
			return Encoding.Unicode.GetString(ms.ToArray());
		}
		private string gpd()
		{
			int i = 0;
			int x = 1 + i;
			int y;
			string gpd = "";
			x = x - 1;
			// x is back to 0 here, so y is 5 and the eleven tests below match i = 1 through 11,
			// one test each.
			y = x + i + 5;

			// Each pass appends exactly one character whose code comes from i or j plus the
			// previous character's code in x, so the result is always eleven characters long.
			for (int j = 1; j <= 11; j++)
			{
				i = i + j;
				if (i == y - 2)
				{
					gpd = gpd + Strings.Chr(i + x - 66).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == y + 2)
				{
					gpd = gpd + Strings.Chr(j + x - 19).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == 5 + y)
				{
					gpd = gpd + Strings.Chr(i + x - 18).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == y + 1)
				{
					gpd = gpd + Strings.Chr(j + x - 40).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == 4 + y)
				{
					gpd = gpd + Strings.Chr(j + x - 41).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == -1 + y)
				{
					gpd = gpd + Strings.Chr(i + x + 28).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == y)
				{
					gpd = gpd + Strings.Chr(j + x + 14).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == 3 + y)
				{
					gpd = gpd + Strings.Chr(i + x + 41).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == y - 4)
				{
					gpd = gpd + Strings.Chr(i + x + 112).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == y - 3)
				{
					gpd = gpd + Strings.Chr(j + x - 0).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				if (i == 6 + y)
				{
					gpd = gpd + Strings.Chr(i + x + 43).ToString();
					x = Strings.Asc(gpd[gpd.Length - 1]);
				}

				// i was 0 before i = i + j, so this resets it to 0, and every test sees i equal to
				// j.
				i = j - i;
			}
			return gpd;


		}
		/// <summary>
		/// A field that contains '-' is later split into several by gpr and gpo, which shifts the
		/// numbers of the fields after it.
		/// </summary>
		public string gcu(string par1, string par2, string par3, string par4, string par5)
		{
			string gcu;
			Init(this.gpd());
			gcu = Encrypt(par1 + "-" + par2 + "-" + par3 + "-" + par4 + "-" + par5);
			Final();
			return gcu;
		}
		public string gcd(string key1, string HDId)
		{
			Init(this.gpd());
			string gcd = Encrypt(key1 + "+" + HDId);
			Final();
			return gcd;
		}
		/// <summary>
		/// Returns "0" when key2 doesn't match. parNum is 1-based, and a value outside the field
		/// count throws ArgumentOutOfRangeException.
		/// </summary>
		public string gpr(string key1, string HDId, string key2, int parNum)
		{
			string gpr = "0";
			string u, k2;
			u = gcd(key1, HDId);
			k2 = key2;
			ArrayList s = new ArrayList();
			{
				if (u == k2)
				{
					string k1 = key1;
					Init(this.gpd());
					string t = Decrypt(k1);
					Final();
					string x = "";
					int n = 0;
					int tm = t.Length - 1;
					// Splits on '-', so "a--b-" gives "a", "", "b". Adjacent dashes keep empty
					// fields, and the check after the loop drops a trailing empty field.
					for (int i = n; i <= tm; i++)
					{
						if (t[i] != '-')
						{
							x = x + t[i].ToString();
						}
						else
						{
							s.Add(x);
							x = "";
						}
					}
					if (x != "")
					{
						s.Add(x);
					}
					gpr = ((string)(s[parNum - 1]));
				}
				return gpr;
			}

		}
		/// <summary>
		/// Returns 4786 only when field parNum is non-empty and equals a non-empty parValue, and
		/// 1234 otherwise. Unlike gpr, it does no gcd check.
		/// </summary>
		public int gpo(string key1, string parValue, int parNum)
		{
			string value;
			int gpo = 1234;
			ArrayList s = new ArrayList();
			{
				Init(this.gpd());
				string t = Decrypt(key1);
				Final();
				string x = "";
				int n = 0;
				int tm = t.Length - 1;
				for (int i = n; i <= tm; i++)
				{
					if (t[i] != '-')
					{
						x = x + t[i].ToString();
					}
					else
					{
						s.Add(x);
						x = "";
					}
				}
				if (x != "")
				{
					s.Add(x);
				}
				value = ((string)(s[parNum - 1]));
				if (value != "" & parValue != "")
				{
					if (value == parValue)
					{
						gpo = 4786;
					}
				}
				return gpo;
			}

		}
	}
}
