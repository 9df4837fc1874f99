/*
 * Identifies a data view by its key string together with its DataViewOption, so it can serve as a
 * hashed lookup key. Equality compares both fields, and the hash comes from the ToString text that
 * joins them.
 */
using System;

namespace LADRlib.Data
{
    // Hashable key for a data view
    [Serializable]
    public class DataViewKey : IEquatable<DataViewKey>
    {
        public DataViewOption ViewOptions;
        public string ViewKey = "";

        public DataViewKey() { }

        public DataViewKey(string _ViewKey, DataViewOption _ViewOptions)
        {
            ViewKey = _ViewKey;
            ViewOptions = _ViewOptions;
        }

        public DataViewKey(string _ViewKey)
        {
            ViewKey = _ViewKey;
        }

        public DataViewKey Clone()
        {
            return new DataViewKey { ViewKey = this.ViewKey, ViewOptions = this.ViewOptions };
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(ViewKey);
            sb.Append("_");
            sb.Append(ViewOptions.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Equal keys print identical text and therefore hash alike. For example, key "A" with an
        /// option that prints "X" hashes the string "A_X".
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public bool Equals(DataViewKey o)
        {
            if (o == null)
                return false;
            if (this.ViewKey != o.ViewKey)
                return false;
            if (this.ViewOptions != o.ViewOptions)
                return false;
            return true;
        }
    }
}
