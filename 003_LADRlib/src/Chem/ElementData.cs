/*
 * Holds per-element data as an Isotope subtype: a name, a list of valences and a list of isotopes,
 * with the first entry of each list serving as the default. Identity rests on Z alone. The
 * equality operators, the Equals overloads, the hash and the private comparer all compare or hash
 * only Z, and CompareTo orders elements by Z.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Chem
{
    public class ElementData : Isotope, IComparable<Isotope>, IEquatable<Isotope>
    {
        // all the possible isotopes and valences for elements
        public string Name;
        /// <summary>
        /// Order matters here: DefaultValence reads index 0, so the first valence added becomes the
        /// default.
        /// </summary>
        public List<int> Valences = new List<int>(); 
        public List<Isotope> Isotopes = new List<Isotope>();

        public int DefaultValence
        {
            get
            {
                // An empty list throws instead of returning a fallback, so callers must fill
                // Valences before reading the default.
                if (Valences.Count <= 0) throw new Exception("No valences defined for this element: " + this.SymbolString);
                return Valences[0];
            }
        }

        public Isotope DefaultIsotope
        {
            get
            {
                if (Isotopes.Count <= 0) throw new Exception("No isotopes defined for this element: " + this.SymbolString);
                return Isotopes[0];
            }
        }

        /// <summary>
        /// Collects clones of every isotope whose A equals the given A exactly and calls
        /// RoundOffExactA on each clone. The result is an empty list when nothing matches, for
        /// example A = 13 against isotopes with A 12 and 14.
        /// </summary>
        public List<Isotope> GetAllIsotopesToNearestA(int A)
        {
            List<Isotope> IsotopesFound = new List<Isotope>();
            foreach (var isotope in Isotopes)
            {
                if (isotope.A == A)
                {
                    var isotopeFound = isotope.Clone();
                    isotopeFound.RoundOffExactA();
                    IsotopesFound.Add(isotopeFound);
                }
            }

            return IsotopesFound;
        }
	
		public int CompareTo(ElementData OtherElement)
		{
			if(OtherElement == null)
			    return 0;
			// Sorts by Z, so an element with Z 6 comes before one with Z 8.
			return this.Z.CompareTo(OtherElement.Z);
		}	

		// START STANDARD CODE
		public static bool operator == (ElementData a, ElementData b)
		{
		    // If both are null, or both are same instance, return true.
		    if (ReferenceEquals(a, b))
		    {
		        return true;
		    }

		    // If one is null, but not both, return false.
		    if (((object)a == null) || ((object)b == null))
		    {
		        return false;
		    }

		    // Return true if the fields match:
		    return a.StandardEquals(b);
		}
		public static bool operator != (ElementData a, ElementData b)
		{
			return !(a == b);
		}
		public override bool Equals(object obj)
		{
			if(obj == null) return false;
			ElementData therecord = obj as ElementData;
			if(therecord == null)
				return false;
			else
				return StandardEquals(therecord);
		}
		public bool Equals(ElementData p)
		{
			if((object)p == null)
				return false;
			else
				return StandardEquals(p);
		}
		/// <summary>
		/// Hashes only Z, matching StandardEquals, so two entries with the same Z but different
		/// names or isotope lists hash alike and compare equal.
		/// </summary>
		public override int GetHashCode()
		{unchecked {
		        int hash = 17;
		        hash = hash * 31 + this.Z.GetHashCode();
		        return hash;
			}
		}
		private bool StandardEquals(Isotope Comparison)
		{
		    if(Comparison.Z == this.Z)
		    	return true;
		    else
		    	return false;
		}		
        // END STANDARD CODE
        
        // START EQUALITY COMPARER
		private class EqualityComparer : IEqualityComparer<ElementData>
		{
			public bool Equals(ElementData x, ElementData y)
			{
				return x.Z == y.Z;
			}
			public int GetHashCode(ElementData x)
			{
				return x.GetHashCode();
			}
		}
		// END EQUALITY COMPARER
    }
}
