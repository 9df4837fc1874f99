/*
 * Stores constant calibration values per isotope as two parallel lists, where Masses[i] pairs with
 * Values[i]. Set keeps the lists aligned by replacing a value in place or appending to both lists.
 * Get finds an isotope by list equality and returns its paired value. Clone copies every element,
 * and CompareTo and GetHashCode both depend on the order of the pairs.
 */
using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.MathLib;

namespace LADRlib.Calibration
{
    /// <summary>
    /// Empty serializable base that gives special calibration parameter types a common type.
    /// </summary>
    [Serializable()]
    public class SpecialCalibrationCompParams
    {
        public SpecialCalibrationCompParams()
        { }
    }
    [Serializable()]
    public class ConstantCalibrationCompParams : SpecialCalibrationCompParams
    {
        /// <summary>
        /// The lists are public, so Get checks that their lengths match before trusting that the
        /// indexes line up.
        /// </summary>
        public List<Isotope> Masses = new List<Isotope>();
        public List<Value> Values = new List<Value>();
        public ConstantCalibrationCompParams() : base()
        { }
        public ConstantCalibrationCompParams Clone()
        {
            ConstantCalibrationCompParams Out = new ConstantCalibrationCompParams();
            foreach (Isotope TheMass in Masses)
                Out.Masses.Add(TheMass.Clone());
            foreach (Value TheValue in Values)
                Out.Values.Add(TheValue.Clone());
            return Out;
        }
        /// <summary>
        /// Returns null when the isotope is absent. Contains and IndexOf use the list's default
        /// equality, and if an isotope appears twice the first pair wins.
        /// </summary>
        public Value Get(Isotope Mass)
        {
            if (Masses.Count != Values.Count)
                throw new Exception("Unbalanced lists in Calibration.ConstantCalibrationCompParams object.");
            if (Masses.Contains(Mass))
            {
                int Index = Masses.IndexOf(Mass);
                return Values[Index];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Does no length check. An existing isotope keeps its index, and a new one is appended to
        /// both lists so the pair shares the new last index.
        /// </summary>
        public void Set(Isotope Mass, Value Value)
        {
            if (Masses.Contains(Mass))
            {
                int Index = Masses.IndexOf(Mass);
                Values[Index] = Value;
            }
            else
            {
                Masses.Add(Mass);
                Values.Add(Value);
            }
        }
        /// <summary>
        /// Returns a bool, not an ordering. It compares by position with the == operator, so the
        /// same pairs in a different order give false. A null argument throws.
        /// </summary>
        public bool CompareTo(ConstantCalibrationCompParams y)
        {
            if (Masses.Count != y.Masses.Count || Values.Count != y.Values.Count)
                return false;
            for (int i = 0; i < Masses.Count; i++)
            {
                if (Masses[i] != y.Masses[i])
                    return false;
            }
            for (int i = 0; i < Values.Count; i++)
            {
                if (Values[i] != y.Values[i])
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Folds each non-null element into 17, then 31 times the running hash plus the element
        /// hash. Null elements are skipped, so [a, null] and [a] hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            if (Masses != null)
                foreach (Isotope item in Masses)
                    if (item != null)
                        hash = hash * 31 + item.GetHashCode();
            if (Values != null)
                foreach (Value item in Values)
                    if (item != null)
                        hash = hash * 31 + item.GetHashCode();
            return hash;
        }
    }
}
