/*
 * Provides three string services: salted hashing that returns Base64 of the digest followed by its
 * salt, and DES encryption and decryption of UTF-8 text to and from Base64. Encrypt and Decrypt
 * share the instance fields _keyByte and _ivByte, and each call overwrites _keyByte. An IV passed
 * to one call therefore stays in force for later calls on the same instance that pass no IV. Users
 * and UsersList are plain serializable containers for user name, password and security level
 * records.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace BLayer.Misc
{
    public class EncryptionClass
    {
        /// <summary>
        /// Key used when a caller passes no key; only its first 8 characters are read, so it must
        /// be at least 8 characters long or Substring throws.
        /// </summary>
        private static string _key = "KEY_PLACEHOLDER";
        /// <summary>
        /// Key bytes for the next DES operation; empty until Encrypt or Decrypt fills it, and
        /// overwritten by every call with a non-empty value.
        /// </summary>
        private byte[] _keyByte = { };
        /// <summary>
        /// Starting 8-byte DES IV; it is replaced only when a call supplies both a key and an IV,
        /// and the replacement persists on this instance.
        /// </summary>
        private byte[] _ivByte = { 0x01, 0x12, 0x23, 0x34, 0x45, 0x56, 0x67, 0x78 };


        public EncryptionClass()
        {
        }

        /// <summary>
        /// Defaults to MD5, whose 16-byte digest followed by the salt forms the Base64 result.
        /// </summary>
        public string ComputeHash(string plainText, string salt)
        {
            return ComputeHash(plainText, salt, HashName.MD5);
        }

        /// <summary>
        /// Appends the salt to the ASCII bytes of plainText, hashes that, and returns Base64 of the
        /// digest followed by the salt. Example with MD5 and salt "abc": 16 digest bytes plus 3
        /// salt bytes make 19 bytes, which encode to 28 Base64 characters. The digest length is
        /// fixed per algorithm, so the bytes after it are the salt a verifier must reuse.
        /// </summary>
        public string ComputeHash(string plainText, string salt, HashName hashName)
        {
            // Null or empty plainText returns string.Empty. Encoding.ASCII turns non-ASCII
            // characters into '?', so texts that differ only in such characters hash alike.
            if (!string.IsNullOrEmpty(plainText))
            {
                // Convert plain text into a byte array.
                byte[] plainTextBytes = System.Text.Encoding.ASCII.GetBytes(plainText);
                byte[] saltBytes = null;
                byte[] hashplainTextWithSaltBytes = null;

                // An explicit salt is taken as its ASCII bytes, so the same text and salt always
                // give the same result; a missing salt is generated at random.
                if (string.IsNullOrEmpty(salt))
                {
                    int minSaltSize = 4;
                    int maxSaltSize = 8;
                    System.Random rand = new System.Random();
                    // Random.Next excludes its upper bound, so the generated salt is 4 to 7 bytes
                    // long.
                    int genSaltSize = rand.Next(minSaltSize, maxSaltSize);
                    saltBytes = new byte[genSaltSize];

                    // Fill the salt with cryptographically strong byte values.
                    RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                    // The salt gets only non-zero bytes. A fresh salt on each call means two
                    // hashes of the same text differ.
                    rng.GetNonZeroBytes(saltBytes);
                }
                else
                    saltBytes = System.Text.Encoding.ASCII.GetBytes(salt);

                // Layout is plaintext bytes then salt bytes, e.g. 5 + 4 = 9 bytes for "hello" with
                // a 4-byte salt.
                hashplainTextWithSaltBytes = new byte[plainTextBytes.Length + saltBytes.Length];



                // Copy plain text bytes and salt bytes into the new array.
                for (int i = 0; i < plainTextBytes.Length; i++)
                    hashplainTextWithSaltBytes[i] = plainTextBytes[i];

                for (int i = 0; i < saltBytes.Length; i++)
                    hashplainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];

                // Because we support multiple hashing algorithms, we must define
                // hash object as a common (abstract) base class. We will specify the
                // actual hashing algorithm class later during object creation.
                HashAlgorithm hash = null;

                // Initialize appropriate hashing algorithm class.
                switch (hashName)
                {
                    // Digest sizes are SHA1 20, SHA256 32, SHA384 48 and SHA512 64 bytes, which
                    // fix where the salt begins in the decoded result.
                    case HashName.SHA1:
                        hash = new SHA1Managed();
                        break;
                    case HashName.SHA256:
                        hash = new SHA256Managed();
                        break;
                    case HashName.SHA384:
                        hash = new SHA384Managed();
                        break;
                    case HashName.SHA512:
                        hash = new SHA512Managed();
                        break;
                    case HashName.MD5:
                        hash = new MD5CryptoServiceProvider();
                        break;
                }

                // Compute hash value for our plain text with appended salt.
                byte[] hashBytes = hash.ComputeHash(hashplainTextWithSaltBytes);

                // Create array which will hold hash and original salt bytes.
                byte[] hashWithSaltBytes = new byte[hashBytes.Length +
                                                    saltBytes.Length];

                // Copy hash bytes into resulting array.
                for (int i = 0; i < hashBytes.Length; i++)
                    hashWithSaltBytes[i] = hashBytes[i];

                // Append salt bytes to the result.
                for (int i = 0; i < saltBytes.Length; i++)
                    hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];

                // Convert result into a base64-encoded string.
                string encPassword = Convert.ToBase64String(hashWithSaltBytes);

                // Return the result.
                return encPassword;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Uses the class default key and whatever _ivByte currently holds.
        /// </summary>
        public string Encrypt(string value)
        {
            return Encrypt(value, string.Empty);
        }

        /// <summary>
        /// With a non-empty key and no IV, the IV is whatever _ivByte currently holds.
        /// </summary>
        public string Encrypt(string value, string key)
        {
            return Encrypt(value, key, string.Empty);
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of value with DES and returns the ciphertext as Base64; null or
        /// empty value returns string.Empty. Key and IV are the first 8 characters of their
        /// strings. Those characters must each be one byte in UTF-8 to give the 8-byte key DES
        /// needs. Example: "hello" is 5 bytes, padded to one 8-byte block, giving 12 Base64
        /// characters.
        /// </summary>
        public string Encrypt(string value, string key, string iv)
        {
            string _retStr = string.Empty;

            System.IO.MemoryStream _ms = null;
            System.Security.Cryptography.CryptoStream _cs = null;

            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        _keyByte = System.Text.Encoding.UTF8.GetBytes(key.Substring(0, 8));

                        if (!string.IsNullOrEmpty(iv))
                        {
                            _ivByte = System.Text.Encoding.UTF8.GetBytes(iv.Substring(0, 8));
                        }
                    }
                    else
                    {
                        _keyByte = System.Text.Encoding.UTF8.GetBytes(_key.Substring(0, 8));
                    }

                    using (System.Security.Cryptography.DESCryptoServiceProvider _des = new System.Security.Cryptography.DESCryptoServiceProvider())
                    {
                        byte[] testEncryptByte = System.Text.Encoding.UTF8.GetBytes(value);


                        _ms = new System.IO.MemoryStream();
                        _cs = new System.Security.Cryptography.CryptoStream(_ms, _des.CreateEncryptor(_keyByte, _ivByte), System.Security.Cryptography.CryptoStreamMode.Write);

                        _cs.Write(testEncryptByte, 0, testEncryptByte.Length);
                        // Writes the final padded block; without it the last block would be
                        // missing from _ms.
                        _cs.FlushFinalBlock();

                        _retStr = Convert.ToBase64String(_ms.ToArray());
                    }
                }
                catch
                {
                    // Errors, including a key shorter than 8 characters, reach the caller after
                    // the finally block disposes the streams.
                    throw;
                }
                finally
                {

                    // Runs even when an exception occurs; the null checks cover failures before
                    // the streams were created.
                    if (_cs != null)
                        _cs.Dispose();
                    if (_ms != null)
                        _ms.Dispose();

                }
            }

            return _retStr;
        }
        public string Decrypt(string value)
        {
            return Decrypt(value, string.Empty);
        }
        /// <summary>
        /// An empty key falls back to the class default key, and the IV is then left as it is.
        /// </summary>
        public string Decrypt(string value, string key)
        {
            return Decrypt(value, key, string.Empty);
        }

        /// <summary>
        /// Reverses Encrypt: decodes Base64, DES-decrypts with the same key and IV rules, and
        /// decodes the bytes as UTF-8. Unlike Encrypt, it catches every failure and returns
        /// string.Empty. Such failures include malformed Base64, a short key, or a wrong key or IV
        /// that breaks the padding. An empty result cannot tell a failure from an empty plaintext.
        /// </summary>
        public string Decrypt(string value, string key, string iv)
        {

            string _retStr = string.Empty;

            if (!string.IsNullOrEmpty(value))
            {
                System.IO.MemoryStream _ms = null;
                System.Security.Cryptography.CryptoStream _cs = null;

                // Restores '+' characters that became spaces, as URL query decoding does; Base64
                // itself never contains spaces.
                value = value.Replace(" ", "+");
                byte[] inputByteArray = new byte[value.Length];


                try
                {

                    if (!string.IsNullOrEmpty(key))
                    {
                        _keyByte = System.Text.Encoding.UTF8.GetBytes(key.Substring(0, 8));

                        if (!string.IsNullOrEmpty(iv))
                        {
                            _ivByte = System.Text.Encoding.UTF8.GetBytes(iv.Substring(0, 8));
                        }
                    }
                    else
                    {
                        _keyByte = System.Text.Encoding.UTF8.GetBytes(_key.Substring(0, 8));
                    }


                    using (System.Security.Cryptography.DESCryptoServiceProvider _des = new System.Security.Cryptography.DESCryptoServiceProvider())
                    {
                        // Decoding runs inside try, so malformed input falls to the empty catch.
                        inputByteArray = Convert.FromBase64String(value);

                        _ms = new System.IO.MemoryStream();
                        _cs = new System.Security.Cryptography.CryptoStream(_ms, _des.CreateDecryptor(_keyByte, _ivByte), System.Security.Cryptography.CryptoStreamMode.Write);
                        _cs.Write(inputByteArray, 0, inputByteArray.Length);
                        _cs.FlushFinalBlock();

                        System.Text.Encoding _encoding = System.Text.Encoding.UTF8;

                        _retStr = _encoding.GetString(_ms.ToArray());
                    }
                }
                catch
                {
                }
                finally
                {
                    if (_cs != null)
                        _cs.Dispose();
                    if (_ms != null)
                        _ms.Dispose();

                }
            }

            return _retStr;
        }

    }
    /// <summary>
    /// _SecLevel is left out of XML serialization, so in XML only _SecLevelStr carries the level.
    /// The three-argument constructor sets _SecLevel but leaves _SecLevelStr empty.
    /// </summary>
    [Serializable]
    public class Users
    {
        public string _UserName = "";
        public string _Password = "";
        public string _SecLevelStr = "";
        /// <summary>
        /// Defaults to Admin for instances built with the parameterless constructor, which is also
        /// what XmlSerializer uses when deserializing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public EnumSecurityLevel _SecLevel = EnumSecurityLevel.Admin;
        public Users()
        {
        }
        public Users(string UserName, string Password, EnumSecurityLevel SecLevel)
        {
            _UserName = UserName;
            _Password = Password;
            _SecLevel = SecLevel;
        }
    }

    [Serializable]
    public class UsersList
    {
        private List<Users> _userList = new List<Users>();

        public UsersList()
        {
        }

        public List<Users> UserList
        {
            get
            {
                return _userList;
            }
            // Replaces the list wholesale and accepts null, after which UserList returns null.
            set
            {
                _userList = value;
            }
        }
    }

}
