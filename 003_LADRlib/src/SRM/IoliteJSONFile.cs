/*
 * Shapes a reference-material JSON document with a properties block and an array of results whose
 * fields are kept as strings. Each result parses Value and Uncertainty with Parsing.TryParseDouble
 * on demand and returns NaN when parsing fails, and the validity checks are true only when that
 * parse gives a number other than NaN.
 */
using System;
using LADRlib.Misc;

namespace LADRlib.SRM
{
    [Serializable()]
    public class Iolite4Json
    {
        public Iolite4JsonProperties Properties;
        public Iolite4JsonResult[] Results;
    }

    [Serializable()]
    public class Iolite4JsonResult
    {
        public string Name;
        public string Uncertainty;
        public string Units;
        public string Value;

        public bool UncertaintyIsValid() { return !double.IsNaN(UncertaintyAsDouble()); }
        public double UncertaintyAsDouble()
        {
            double val;
            if (Parsing.TryParseDouble(Uncertainty, out val))
            {
                return val;
            }
            return double.NaN;
        }

        public bool ValueIsValid() { return !double.IsNaN(ValueAsDouble()); }
        public double ValueAsDouble()
        {
            double val;
            if(Parsing.TryParseDouble(Value,out val))
            {
                return val;
            }
            return double.NaN;
        }
    }

    [Serializable()]
    public class Iolite4JsonProperties
    {
        public string DataSource;
        public string Description;
        public string Matrix;
        public string Name;
        public string Notes;
        public string URL;
    }
}
