/*
 * Stores a salted password hash for locking an item and tracks whether it has been unlocked in the
 * current session. SetPassword builds a fresh salt and hash through Crypt, and CheckPassword
 * recomputes the hash from the stored salt and compares it with the stored one.
 */
using System;
using System.Timers;
using System.Security;
using System.Security.Cryptography;

namespace LADRlib.Util
{
    [Serializable()]
    public class Security
    {

        public bool Locked;
        public string PasswordHash = "";
        public string PasswordSalt = "";
        private bool UnlockedForSession;

        public Security()
        {

        }
        public Security Clone()
        {
            Security Result = new Security();
            Result.Locked = this.Locked;
            Result.UnlockedForSession = this.UnlockedForSession;
            Result.PasswordHash = this.PasswordHash;
            Result.PasswordSalt = this.PasswordSalt;
            return Result;
        }

        public bool SuitablePassword(string Password)
        {
            // Only the length is checked; a null password throws here, which SetPassword turns
            // into a failure.
            if(Password.Length < 4)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// On success the item is locked but already unlocked for this session. On any failure,
        /// including a rejected password, the previous hash and salt are wiped and Locked is
        /// cleared.
        /// </summary>
        public bool SetPassword(string Password, out string ErrorMessage)
        {
            try
            {
                if(!SuitablePassword(Password))
                {
                    throw new Exception("New password not suitable.");
                }
                string NewSalt = Crypt.MakeSalt();
                if(NewSalt.Length <= 0)
                {
                    throw new Exception("Unable to generate a suitable salt.");
                }
                string Combined = Crypt.CombineSalt(Password, NewSalt);
                string HashedPassword = Crypt.MakeHash(Combined);
                if (HashedPassword.Length <= 0)
                {
                    throw new Exception("Unable to hash password and salt.");
                }

                ErrorMessage = "";

                PasswordHash = HashedPassword;
                PasswordSalt = NewSalt;

                Locked = true;
                UnlockedForSession = true;

                return true;

            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                PasswordHash = "";
                PasswordSalt = "";
                Locked = false;
                UnlockedForSession = false;
                return false;
            }

        }

        public bool CheckPassword(string Password)
        {
            if(!Locked)
            {
                return true;
            }
            if(PasswordHash == "" || PasswordSalt == "")
            {
                return true; // Cannot check
            }
            string Combined = Crypt.CombineSalt(Password, PasswordSalt);
            string HashedPassword = Crypt.MakeHash(Combined);
            // Recomputed on every call, so a wrong password after a correct one sets the session
            // back to locked.
            UnlockedForSession = HashedPassword == PasswordHash;
            return UnlockedForSession;
        }



        public void ClearPassword()
        {
            PasswordHash = "";
            PasswordSalt = "";
            UnlockedForSession = true;
            Locked = false;
        }

    }



}
