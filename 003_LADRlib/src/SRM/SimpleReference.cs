using System ; 
using System.Collections.Generic ; 
using System.Linq ; 

namespace LADRlib.SRM {
    [System.SerializableAttribute()]
    public class SimpleReference : System.IComparable<SimpleReference> {
                
        public string Authors ; 
        
        public string Title ; 
		
		public int Year ;
		
		public string Publication ; 
		
		public string Abstract ; 
		
		public string DOI ; 

		public SimpleReference() {
		}

        /// <summary>
        /// A shallow copy is enough because every field is an immutable string or an int.
        /// </summary>
        public SimpleReference Clone() {
            return new SimpleReference {
                Authors = this.Authors,
                Title = this.Title,
				Year = this.Year,
				Publication = this.Publication,
				Abstract = this.Abstract,
				DOI = this.DOI,
            } ; 
        }

		/// <summary>
		/// Orders by Year ascending, then by Authors with culture-sensitive string.Compare, where
		/// null Authors sort first. Zero does not imply equality, since Title and the other fields
		/// are ignored. A null argument throws.
		/// </summary>
		public int CompareTo(SimpleReference OtherValue) {
			
			if (this.Year == OtherValue.Year) {
				return string.Compare(this.Authors, OtherValue.Authors) ; 
			} else {
				return this.Year.CompareTo(OtherValue.Year) ; 
			}
		}

		// Operator == to allow equality comparison
        public static bool operator ==(SimpleReference a, SimpleReference b) {

            // If the comparison is pooling from the same memory source, they are equal. This prevents a special case of
			// an infinite loop at the a==null check. 
			if (System.Object.ReferenceEquals(a, b)) {
				return true ; 
			} 

			// The object casts keep these null checks from calling this operator again.
			if (((object)a == null) || ((object)b == null)) {
				return false ; 
			}

            return a.StandardEquals(b) ; 

        }

        // Operator != to allow inequality comparison
        public static bool operator !=(SimpleReference a, SimpleReference b) {

            return !(a == b) ; 

        }

		// Method override to allow equality comparisons
        public override bool Equals(object obj) {
			
            // If the object in question is null then it must be different
			if (obj == null) {
				return false ; 
			}

			// If the object can't be cast as a SimpleReference object then
			// it must be different
            SimpleReference p = obj as SimpleReference ;
            if ((object) p == null) 
            {
				return false ; 
            }
 
			// Use the standard field-by-field comparison and return its result
            return this.StandardEquals(p) ; 
        }

		// Method to allow object specific equality comparisons
        public bool Equals(SimpleReference p) {
            if ((object) p == null){
                return false;
            }
            return this.StandardEquals(p) ; 
        }

		// Method to allow hash table behavior
        public override int GetHashCode() {
			
			// Just use a mod 31 algorithm to turn all the field hash codes into 
			// a single hash code and return it
			int finalHash = 17; 

			// Include fields in the hash
			if (this.Authors != null) finalHash = finalHash * 31 + this.Authors.GetHashCode() ; 
			if (this.Title != null) finalHash = finalHash * 31 + this.Title.GetHashCode() ; 
			// Year is always mixed in, while null strings are skipped. For example, all strings
			// null with Year 2000 gives 17*31+2000 = 2527. Overflow wraps under default unchecked
			// arithmetic.
			finalHash = finalHash * 31 + this.Year.GetHashCode() ; 
			if (this.Publication != null) finalHash = finalHash * 31 + this.Publication.GetHashCode() ; 
			if (this.Abstract != null) finalHash = finalHash * 31 + this.Abstract.GetHashCode() ; 
			if (this.DOI != null) finalHash = finalHash * 31 + this.DOI.GetHashCode() ;
            return finalHash;
        }

		// Method to do comparisons between two objects
        internal bool StandardEquals(SimpleReference Comparison) {
			
			// String == compares by value, ordinal and case-sensitive, and two nulls count as
			// equal.
			if (Comparison.Authors == this.Authors && 
			    Comparison.Title == this.Title && 
				Comparison.Year == this.Year && 
				Comparison.Publication == this.Publication && 
				Comparison.Abstract == this.Abstract && 
				Comparison.DOI == this.DOI)
				return true ; 
			else return false ; 
		}

        public class EqualityComparer : System.Collections.Generic.IEqualityComparer<SimpleReference> {

            /// <summary>
            /// Hashing and equality use the same six fields, so equal entries share a hash. A null
            /// x or y throws.
            /// </summary>
            public bool Equals(SimpleReference x, SimpleReference y) {
                return x.StandardEquals(y) ; 
            }

            public int GetHashCode(SimpleReference x) {
                return x.GetHashCode() ; 
            }

        }
    }
}
