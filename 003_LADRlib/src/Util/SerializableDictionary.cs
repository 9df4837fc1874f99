/*
 * Provides a string-to-string lookup stored as a public list of KeyValuePair records, a form that
 * XML serialization can handle. Keys are matched without regard to case by scanning the list, and
 * each key is kept once. Add refuses duplicates, Get and Update refuse missing keys, and
 * AddOrUpdate and Unset choose their path by first calling KeyExists.
 */
using System;
using System.Collections.Generic;


namespace LADRlib.Util
{
    /// <summary>
    /// This class deals with certain .Net serialzation weakneses and provides a key-value pair list.
    /// </summary>
    [Serializable()]
    public class KeyValuePair
    {
        public string Key;
        public string Value;

        public KeyValuePair()
        {
        }

        public KeyValuePair(string _Key, string _Value)
        {
            this.Key = _Key;
            this.Value = _Value;
        }

        /// <summary>
        /// Returns a new pair with the same key and value strings, so changing the copy's fields
        /// leaves this pair unchanged.
        /// </summary>
        public KeyValuePair Clone()
        {
            return new KeyValuePair(this.Key, this.Value);
        }
    }

    /// <summary>
    /// This class deals with certain .Net serialzation weakneses and provides a key-value pair list.
    /// </summary>
    [Serializable()]
    public class SerializableDictionary
    {
        /// <summary>
        /// Records are kept in insertion order; editing this list directly bypasses the
        /// duplicate-key check in Add.
        /// </summary>
        public List<KeyValuePair> Records = new List<KeyValuePair>();
        public SerializableDictionary() { }

        /// <summary>
        /// Lowercases both keys with the invariant culture before comparing, so "Mass" and "MASS"
        /// count as the same key.
        /// </summary>
        private bool Equals(string a, string b)
        {
            return a.ToLowerInvariant() == b.ToLowerInvariant();    
        }

        public string Get(string Key)
        {
            foreach (var item in Records)
            {
                if (Equals(item.Key, Key))
                {
                    return item.Value;
                }
            }
            // A missing key throws rather than returning null, so callers check KeyExists first
            // when the key may be absent.
            throw new Exception("SerializableDictionary: Key not found.");
        }

        public bool KeyExists(string Key)
        {
            foreach (var item in Records)
            {
                if (Equals(item.Key, Key))
                {
                    return true;
                }
            }
            return false;
        }

        public void Add(string Key, string Value)
        {
            if (this.KeyExists(Key) == true)
            {
                // Because matching ignores case, adding "abc" after "ABC" also throws.
                throw new Exception("Programming error in SerializableDictionary: Key already present.");
            }
            this.Records.Add(new KeyValuePair(Key, Value));
        }

        public void Clear()
        {
            this.Records.Clear();
        }

        public void Unset(string Key)
        {
            if (this.KeyExists(Key) == false)
            {
                return;
            }

            // The search finishes before Remove is called, so the list is not changed while it is
            // being enumerated; only the first match is removed.
            KeyValuePair TheItem = null;
            foreach (var item in this.Records)
            {
                if (Equals(item.Key, Key))
                {
                    TheItem = item;
                    break;
                }                
            }

            if (TheItem != null)
            {
                this.Records.Remove(TheItem);
            }
        }

        public void AddOrUpdate(string Key, string NewValue)
        {
            if (this.KeyExists(Key))
            {
                this.Update(Key, NewValue);
            }
            else
            {
                this.Add(Key, NewValue);
            }
        }

        public void Update(string Key, string NewValue)
        {
            if (this.KeyExists(Key) == false)
            {
                throw new Exception("SerializableDictionary: Key not present.");
            }

            foreach (var item in Records)
            {
                if (Equals(item.Key, Key))
                {
                    item.Value = NewValue;
                    return;
                }
            }

        }

        /// <summary>
        /// Create a new copy and clone of this object.
        /// </summary>
        public SerializableDictionary Clone()
        {
            // Each record is cloned, so changing values in the copy does not affect this
            // dictionary.
            SerializableDictionary Result = new SerializableDictionary();
            foreach (var item in this.Records)
            {
                Result.Records.Add(item.Clone());
            }
            return Result;
        }

    }
}
