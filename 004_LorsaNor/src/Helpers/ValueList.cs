/*
 * Stores each value's display text beside its number, pairs statistic names with text results, and
 * sorts value entries by the stored number instead of the text.
 */
using System;
using System.Collections.Generic;
using LADRlib.MathLib;


namespace LorsaNor.Helpers
{
    internal class ValueList
    {
        public int N;
        public string Value;
        public double OriginalNumber;
        public ValueList(int _N, Value _Value)
        {
            N = _N;
            Value = _Value.ToString();
            OriginalNumber = _Value.Number;
        }
    }

    internal class ValueListStatistic
    {
        public string Statistic;
        public string Value;
        public ValueListStatistic(string Stat, string Val)
        {
            Statistic = Stat;
            Value = Val;
        }

    }

    class ValueListComparer : IComparer<ValueList>
    {
        public int Compare(ValueList x, ValueList y)
        {
            
            // Comparing numbers keeps numeric order, where text order would put 10 before 9.
            return x.OriginalNumber.CompareTo(y.OriginalNumber);
        }
    }

    
}
