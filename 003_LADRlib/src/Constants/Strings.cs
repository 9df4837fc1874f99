/*
 * Static lookup of Unicode symbols for building display text: one method maps a digit to its
 * subscript character, and read-only properties each return one fixed one-character literal on
 * every get, with no state held.
 */
namespace LADRlib.Constants
{
    public static class Strings
    {
        /// <summary>
        /// Maps a single digit N from 0 to 9 to its subscript character. Any other value falls to
        /// the default, including 10, 12 or a negative number, so a multi-digit count is not
        /// rendered by one call.
        /// </summary>
        public static string Subscript(int N)
        {
            switch (N)
            {
                case 0: return "₀";
                case 1: return "₁";
                case 2: return "₂";
                case 3: return "₃";
                case 4: return "₄";
                case 5: return "₅";
                case 6: return "₆";
                case 7: return "₇";
                case 8: return "₈";
                case 9: return "₉";
                // Returning an empty string rather than throwing lets a caller concatenate the
                // result without checking it first.
                default: return "";
            }
        }

        public static string Micron
        {
            get
            {
                return "µ";
            }
        }

        public static string NotEqualTo
        {
            get
            {
                return "≠";
            }
        }

        public static string LessThanOrEqualTo
        {
            get
            {
                return "≤";
            }
        }
        
        public static string GreaterThanOrEqualTo
        {
            get
            {
                return "≥";
            }
        }

        public static string PlusMinus
        {
            get
            {
                return "±";
            }
        }

        public static string Divide
        {
            get
            {
                return "÷";
            }
        }

        public static string Multiply
        {
            get
            {
                return "×";
            }
        }
        
        public static string SigmaLowerCase
        {
            get
            {
                return "σ";
            }
        }

        public static string SigmaUpperCase
        {
            get
            {
                return "∑";
            }
        }

        public static string AlphaLowerCase
        {
            get
            {
                return "α";
            }
        }   
     
        public static string BetaLowerCase
        {
            get
            {
                return "β";
            }
        }

        public static string EpsilonLowerCase
        {
            get
            {
                return "ε";
            }
        }

    }
}
