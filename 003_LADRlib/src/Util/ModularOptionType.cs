using System;

namespace LADRlib.Util
{
    /// <summary>
    /// Enumerator for different module option GUI types
    /// </summary>
    [Serializable]
    public enum ModularOptionType
    {
        /// <summary>
        /// A string type means the GUI will show a text box
        /// </summary>
        String,

        /// <summary>
        /// A Boolean type means the GUI will show a Check box
        /// </summary>
        Boolean,

        /// <summary>
        /// A Double type is a numeric value, means the GUI will show a Numeric Textbox for a double precision float
        /// </summary>
        Double,

        /// <summary>
        /// A Integer type means the GUI will show a Numeric Textbox (0-3) for an integer.
        /// </summary>
        Integer,

        /// <summary>
        /// A comma delimited field which will display the value
        /// </summary>
        Value
    }
}
