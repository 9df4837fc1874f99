using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using BC = Org.BouncyCastle.Crypto;

namespace LADRlib.Util
{
    /// <summary>
    /// Hashing, salting, the machine key, and AES string encryption. Every public method calls
    /// RunCheck.Check first.
    /// </summary>
    public static class Crypt
    {
        /// <summary>
        /// Makes a salt - a random, secret string that is appended to the start and ending of a string before
        /// hashing to make it less subject to attacks where an attacker as a large list of hashes to check
        /// against for a match with the known input.
        /// </summary>
        /// <returns></returns>
        public static string MakeSalt()
        {
            RunCheck.Check();

            byte[] Buffer;

            Buffer = new byte[128];
            new RNGCryptoServiceProvider().GetBytes(Buffer);
            // The result is a 64-character lowercase hex SHA-256 of the local timestamp plus the
            // random bytes read as ASCII.
            return MakeHash(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz") + Encoding.ASCII.GetString(Buffer));
        }

        /// <summary>
        /// Combines a string to hash and a salt as salt + input + salt
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="Salt"></param>
        /// <returns></returns>
        public static string CombineSalt(string Input, string Salt)
        {
            // Example: Input "pw" and Salt "s" give "spws".
            RunCheck.Check();

            //Combines salt and string
            return Salt + Input + Salt;
        }

        /// <summary>
        /// Cached for the life of the process. Empty means the key has not been computed yet. There
        /// is no lock, so parallel first calls may each compute the key, and they get the same
        /// value.
        /// </summary>
        private static string _CachedMachineString = "";

        /// <summary>
        /// Get the machine key (MID)
        /// </summary>
        /// <returns></returns>
        public static string GetMachineKey()
        {
            RunCheck.Check();

            //If a cached MID is present, return it!
            if (!string.IsNullOrEmpty(_CachedMachineString))
            {
                return _CachedMachineString;
            }

            //Get the MachineGuid from the registry
            string MachineGuid;
            try
            {
                MachineGuid = (string)EasyRegistry.GetKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid");
            }
            catch
            {
                // A fixed placeholder keeps key building going when the registry read fails.
                MachineGuid = "ERROR";
            }

            //Get the number of CPU cores
            string ProcessorCountString = Environment.ProcessorCount.ToString();

            //Get the CPU revision information, ie 2206 (updated to get all cpu's revision information)
            string CPURevisionString = "";
            try
            {
                List<string> Revs = new List<string>();
                ManagementClass managementClass = new ManagementClass("win32_processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    Revs.Add(managementObject.Properties["Revision"].Value.ToString());
                }
                // Sorting makes the string independent of the order in which WMI returns
                // processors.
                Revs.Sort();
                foreach (string S in Revs)
                {
                    CPURevisionString += S;
                }
            }
            catch
            {
                CPURevisionString = "ERROR";
            }

            // Both stay empty, so drive serials and MAC addresses never affect the key.
            string DriveSerial = "";
            string MACAddress = "";

            //Combine the parts and return the cleaned-up SHA256 hash
            StringBuilder SB = new StringBuilder();
            SB.Append(MachineGuid);
            SB.Append(ProcessorCountString);
            SB.Append(CPURevisionString);
            SB.Append(DriveSerial);
            SB.Append(MACAddress);
            // Any change to these inputs or to the cleanup changes the machine key. That in turn
            // changes the AES key, and strings encrypted earlier can no longer be decrypted.
            _CachedMachineString = CleanUpHashForMachineKey(MakeHash(SB.ToString()));
            return _CachedMachineString;
        }

        /// <summary>
        /// Converts a string to bytes using ASCII encoding
        /// </summary>
        /// <param name="Buffer"></param>
        /// <returns></returns>
        private static byte[] GetBytesFromRegularString(string Buffer)
        {
            RunCheck.Check();
            return Encoding.ASCII.GetBytes(Buffer);
        }

        /// <summary>
        /// Gets the key used for AES encryption/decryption
        /// </summary>
        /// <returns></returns>
        private static byte[] GetKeyAES256()
        {
            // The key is bound to the machine key, so ciphertext made on one machine does not
            // decrypt on another. The 32 key bytes are the ASCII codes of the first 32 hex
            // characters of the hash after 100 rounds.
            RunCheck.Check();

            //Get the machine key, hash it 100 times, and then copy the first 32 bytes to the key array
            string MID = GetMachineKey();
            for (int I = 0; I < 100; I++)
            {
                MID = MakeHash(MID);
            }
            byte[] Buffer = new byte[32];
            Array.Copy(Encoding.ASCII.GetBytes(MID), Buffer, Buffer.Length);
            return Buffer;
        }

        /// <summary>
        /// Encrypts a string with AES256-CBC, returns success
        /// </summary>
        /// <param name="ClearText"></param>
        /// <param name="CipherText"></param>
        /// <returns></returns>
        public static bool AES_EncryptString(string ClearText, out string CipherText)
        {
            // Output is Base64 of the IV followed by the ciphertext. Returns false with an empty
            // CipherText on any exception.
            RunCheck.Check();

            try
            {
                using (MemoryStream MS = new MemoryStream())
                {
                    using (AesCryptoServiceProvider RijAlg = new AesCryptoServiceProvider())
                    {
                        RijAlg.Mode = System.Security.Cryptography.CipherMode.CBC;
                        // With zero padding, decryption trims trailing '\0'. Clear text that
                        // itself ends in NUL characters therefore does not round-trip.
                        RijAlg.Padding = PaddingMode.Zeros;

                        // A fresh IV is made for each call and stored in front of the ciphertext.
                        RijAlg.GenerateIV();
                        RijAlg.Key = GetKeyAES256();

                        using (CryptoStream CS = new CryptoStream(MS, RijAlg.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            var ClearBytes = Encoding.UTF8.GetBytes(ClearText);
                            CS.Write(ClearBytes, 0, ClearBytes.Length);
                        }

                        // Read only after the CryptoStream is disposed, because disposal writes
                        // the final block.
                        var EncryptedBytes = MS.ToArray();

                        var FinalBytes = new byte[RijAlg.IV.Length + EncryptedBytes.Length];

                        Array.Copy(RijAlg.IV, 0, FinalBytes, 0, RijAlg.IV.Length);
                        Array.Copy(EncryptedBytes, 0, FinalBytes, RijAlg.IV.Length, EncryptedBytes.Length);

                        CipherText = Convert.ToBase64String(FinalBytes);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                CipherText = "";
                return false;
            }
        }

        /// <summary>
        /// Decrypts a string with AES256-CBC and returns success
        /// </summary>
        /// <param name="CipherText"></param>
        /// <param name="ClearText"></param>
        /// <returns></returns>
        public static bool AES_DecryptString(string CipherText, out string ClearText)
        {
            RunCheck.Check();

            try
            {
                var Recvd = Convert.FromBase64String(CipherText);

                using (MemoryStream MS = new MemoryStream())
                {
                    using (AesCryptoServiceProvider RijAlg = new AesCryptoServiceProvider())
                    {
                        RijAlg.Mode = System.Security.Cryptography.CipherMode.CBC;
                        RijAlg.Padding = PaddingMode.Zeros;

                        // The generated IV only supplies its length. It is replaced by the IV read
                        // from the input.
                        RijAlg.GenerateIV();
                        RijAlg.Key = GetKeyAES256();

                        var IVLen = RijAlg.IV.Length;
                        // Input shorter than one IV returns false. Other malformed input fails
                        // inside the try and also returns false.
                        if (Recvd.Length < IVLen)
                        {
                            ClearText = "";
                            return false;
                        }

                        var IVBytes = new byte[IVLen];
                        Array.Copy(Recvd, 0, IVBytes, 0, IVBytes.Length);

                        var imgBytes = new byte[Recvd.Length - IVBytes.Length];
                        Array.Copy(Recvd, IVBytes.Length, imgBytes, 0, Recvd.Length - IVBytes.Length);

                        RijAlg.IV = IVBytes;


                        using (CryptoStream CS = new CryptoStream(MS, RijAlg.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            CS.Write(imgBytes, 0, imgBytes.Length);
                        }

                        var DecryptedBytes = MS.ToArray();

                        ClearText = Encoding.UTF8.GetString(DecryptedBytes).TrimEnd('\0');
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                ClearText = "";
                return false;
            }
        }

        /// <summary>
        /// Returns an SHA256 hash represented as a string
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string MakeHash(string Input)
        {
            RunCheck.Check();

            // Blank or whitespace input returns "" instead of a hash. Otherwise the result is 64
            // lowercase hex characters from the ASCII bytes of Input.
            if (string.IsNullOrEmpty(Input) || string.IsNullOrWhiteSpace(Input))
            {
                return "";
            }

            byte[] HashBytes = GetBytesFromRegularString(Input);
            byte[] Result = null;

            Sha256Digest digest = new Sha256Digest();
            digest.BlockUpdate(HashBytes, 0, HashBytes.Length);
            Result = new byte[digest.GetDigestSize()];
            digest.DoFinal(Result, 0);

            var sb = new StringBuilder();
            foreach (var b in Result)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        private static string CleanUpHashForMachineKey(string HashString)
        {
            RunCheck.Check();
            // Input here is lowercase hex, so of the removed characters only 0 and 1 can occur.
            // The key is built from 2-9 and a-f, uppercased, 12 characters long. Substring throws
            // if fewer than 12 remain.
            HashString = Regex.Replace(HashString, "[^a-zA-Z0-9]", "");
            HashString = HashString.Replace("o", "");
            HashString = HashString.Replace("O", "");
            HashString = HashString.Replace("0", "");
            HashString = HashString.Replace("1", "");
            HashString = HashString.Replace("i", "");
            HashString = HashString.Replace("I", "");
            HashString = HashString.Replace("l", "");
            HashString = HashString.Replace("L", "");
            return HashString.Substring(0, 12).ToUpperInvariant();
        }

        /// <summary>
        /// Get a list of hard drives present in the system
        /// </summary>
        /// <returns></returns>
        private static List<HardDrive> GetAllDiskDrives()
        {
            RunCheck.Check();

            // One HardDrive per Win32_DiskDrive instance, in WMI order.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            List<HardDrive> lstHardDrives = new List<HardDrive>();
            foreach (ManagementObject drive in searcher.Get())
            {
                HardDrive hd = new HardDrive();
                hd.Model = drive["Model"].ToString();
                hd.InterfaceType = drive["InterfaceType"].ToString();
                hd.Caption = drive["Caption"].ToString();
                hd.SerialNo = drive.GetPropertyValue("SerialNumber").ToString();
                lstHardDrives.Add(hd);
            }
            return lstHardDrives;
        }

        /// <summary>
        /// Holds four Win32_DiskDrive properties as strings.
        /// </summary>
        public class HardDrive
        {
            public string Model
            {
                get;
                set;
            }

            public string InterfaceType
            {
                get;
                set;
            }
            public string Caption
            {
                get;
                set;
            }
            public string SerialNo
            {
                get;
                set;
            }
        }
    }
}
