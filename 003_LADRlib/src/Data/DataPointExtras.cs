/*
 * Holds optional extras for one data point in three independent parts: mapping position with beam
 * geometry, two normalisation counts, and a list of values indexed by data view. Their fields are
 * written to XML under short element names, and most are skipped on write when they are null or
 * zero. DataPointExtras owns at most one instance of each part and builds its clone, hash and
 * equality from the parts that are present. A part missing on both sides counts as equal, and a
 * part missing on one side counts as unequal. Every type pairs ==, != and both Equals overloads
 * with a nested IEqualityComparer, all ending in one private StandardEquals.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System;

namespace LADRlib.Data
{
    /// <summary>
    /// Container for the three optional parts. A null field means that part is absent, and every
    /// member below checks for null before touching a part.
    /// </summary>
    [Serializable]
    public class DataPointExtras : IEquatable<DataPointExtras>
    {
        /// <summary>
        /// The short names M, N and V are the XML element names. Renaming them would stop
        /// previously written XML from filling these fields when it is read back.
        /// </summary>
        [XmlElement(ElementName = "M")]
        public DataPointExtras_Mapping Mapping;

        [XmlElement(ElementName = "N")]
        public DataPointExtras_Normalisation Normalisation;

        [XmlElement(ElementName = "V")]
        public DataPointExtras_DataViews DataViews;

        /// <summary>
        /// XmlSerializer calls a public bool method named ShouldSerialize plus the member name
        /// before writing that member. Returning false for a null part leaves its element out, and
        /// reading the XML back leaves the field null again.
        /// </summary>
        public bool ShouldSerializeMapping()
        {
            return Mapping != null;
        }
        public bool ShouldSerializeNormalisation()
        {
            return Normalisation != null;
        }
        public bool ShouldSerializeDataViews()
        {
            return DataViews != null;
        }

        /// <summary>
        /// Mapping and Normalisation count as soon as they exist, even when every value in them is
        /// zero. DataViews counts only when AnyViews finds a finite value. For example, a DataViews
        /// list of [NaN, Infinity] with no other parts gives false.
        /// </summary>
        public bool AnyExtras()
        {
            if (Mapping != null)
            {
                return true;
            }
            if (Normalisation != null)
            {
                return true;
            }
            if (DataViews != null)
            {
                if (DataViews.AnyViews())
                {
                    return true;
                }
            }
            return false;
        }

        public DataPointExtras()
        {

        }

        /// <summary>
        /// Each present part is cloned through its own Clone, and absent parts stay null. The copy
        /// therefore never shares a part object with the original, though Mapping's clone still
        /// shares its beam.
        /// </summary>
        public DataPointExtras Clone()
        {
            DataPointExtras O = new DataPointExtras();

            if (Mapping != null)
            {
                O.Mapping = Mapping.Clone();
            }
            if (Normalisation != null)
            {
                O.Normalisation = Normalisation.Clone();
            }
            if (DataViews != null)
            {
                O.DataViews = DataViews.Clone();
            }

            return O;
        }

        /// <summary>
        /// Null is tested with ReferenceEquals and "is null" rather than ==, because == inside this
        /// operator would call the operator again. StandardEquals is reached only when both sides
        /// are non-null and distinct.
        /// </summary>
        public static bool operator ==(DataPointExtras a, DataPointExtras b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null && b is null)
            {
                return true;
            }
            if (!(a is null) && b is null)
            {
                return false;
            }
            if (a is null && !(b is null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(DataPointExtras a, DataPointExtras b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Only present parts are folded in, each as H * 31 + part hash inside unchecked so
        /// overflow wraps instead of throwing. An instance with no parts hashes to 17. Equal
        /// instances have the same parts present with equal hashes, so they hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int H = 17;

                if (Mapping != null)
                {
                    H = H * 31 + Mapping.GetHashCode();
                }

                if (Normalisation != null)
                {
                    H = H * 31 + Normalisation.GetHashCode();
                }

                if (DataViews != null)
                {
                    H = H * 31 + DataViews.GetHashCode();
                }

                return H;
            }
        }

        /// <summary>
        /// A null argument or an object of another type returns false before StandardEquals runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DataPointExtras DPEOther = obj as DataPointExtras;
            if (DPEOther is null)
            {
                return false;
            }
            return StandardEquals(DPEOther);
        }

        public bool Equals(DataPointExtras DPE)
        {
            if (DPE is null)
            {
                return false;
            }

            return StandardEquals(DPE);
        }

        /// <summary>
        /// Each part is compared in the same three steps. The "!= null" tests go through each part
        /// type's overloaded operator, which settles null cases without reaching that type's
        /// StandardEquals. If both are null the part is skipped, if only one is null the result is
        /// false, and otherwise the part's own Equals decides.
        /// </summary>
        private bool StandardEquals(DataPointExtras OtherDPE)
        {
            if (OtherDPE is null)
            {
                return false;
            }

            if (Mapping != null || OtherDPE.Mapping != null)
            {
                if (Mapping == null && OtherDPE.Mapping != null)
                {
                    return false;
                }
                else if (Mapping != null && OtherDPE.Mapping == null)
                {
                    return false;
                }
                else if (!Mapping.Equals(OtherDPE.Mapping))
                {
                    return false;
                }
            }

            if (Normalisation != null || OtherDPE.Normalisation != null)
            {
                if (Normalisation == null && OtherDPE.Normalisation != null)
                {
                    return false;
                }
                else if (Normalisation != null && OtherDPE.Normalisation == null)
                {
                    return false;
                }
                else if (!Normalisation.Equals(OtherDPE.Normalisation))
                {
                    return false;
                }
            }

            if (DataViews != null || OtherDPE.DataViews != null)
            {
                if (DataViews == null && OtherDPE.DataViews != null)
                {
                    return false;
                }
                else if (DataViews != null && OtherDPE.DataViews == null)
                {
                    return false;
                }
                else if (!DataViews.Equals(OtherDPE.DataViews))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives collections a comparer that treats two nulls as equal and a null against an
        /// instance as unequal. Non-null pairs are handed to DataPointExtras.Equals, and hashing is
        /// forwarded to the instance.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<DataPointExtras>
        {
            public bool Equals(DataPointExtras x, DataPointExtras y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x is null && y is null)
                {
                    return true;
                }
                if (x is null)
                {
                    return false;
                }
                if (y is null)
                {
                    return false;
                }
                return x.Equals(y);
            }
            public int GetHashCode(DataPointExtras x)
            {
                return x.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Position (X, Y, Z), ScanX and beam size and shape for one point. Doubles default to 0.0 and
    /// the beam to null, and the serialisation methods below treat those defaults as "not set".
    /// </summary>
    [Serializable]
    public class DataPointExtras_Mapping : IComparable<DataPointExtras_Mapping>, IEquatable<DataPointExtras_Mapping>
    {
        [XmlElement(ElementName = "XP")]
        public double X;

        [XmlElement(ElementName = "YP")]
        public double Y;

        [XmlElement(ElementName = "ZP")]
        public double Z;

        [XmlElement(ElementName = "SX")]
        public double ScanX;

        [XmlElement(ElementName = "BW")]
        public double BeamWidth;

        [XmlElement(ElementName = "BH")]
        public double BeamHeight;

        [XmlElement(ElementName = "BD")]
        public double BeamDepth;

        [XmlElement(ElementName = "BS")]
        public Imaging.Beam BeamShape;

        /// <summary>
        /// Each numeric field is written only when it is non-zero. A field left out of the XML is
        /// read back as the default 0.0, so the value survives the round trip either way.
        /// </summary>
        public bool ShouldSerializeX()
        {
            return (X != 0.0);
        }
        public bool ShouldSerializeY()
        {
            return (Y != 0.0);
        }
        public bool ShouldSerializeZ()
        {
            return (Z != 0.0);
        }
        public bool ShouldSerializeScanX()
        {
            return (ScanX != 0.0);
        }
        public bool ShouldSerializeBeamWidth()
        {
            return (BeamWidth != 0.0);
        }
        public bool ShouldSerializeBeamHeight()
        {
            return (BeamHeight != 0.0);
        }
        public bool ShouldSerializeBeamDepth()
        {
            return (BeamDepth != 0.0);
        }
        /// <summary>
        /// The beam element is written only when a beam object is assigned.
        /// </summary>
        public bool ShouldSerializeBeamShape()
        {
            return (!(BeamShape is null));
        }

        public DataPointExtras_Mapping()
        {

        }

        /// <summary>
        /// The doubles are copied by value, but BeamShape is assigned by reference. The clone and
        /// the original therefore share one beam object, and changes made through either are seen
        /// by both.
        /// </summary>
        public DataPointExtras_Mapping Clone()
        {
            DataPointExtras_Mapping O = new DataPointExtras_Mapping
            {
                X = X,
                Y = Y,
                Z = Z,
                ScanX = ScanX,
                BeamWidth = BeamWidth,
                BeamHeight = BeamHeight,
                BeamDepth = BeamDepth,
                BeamShape = BeamShape
            };
            return O;
        }

        public static bool operator ==(DataPointExtras_Mapping a, DataPointExtras_Mapping b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null && b is null)
            {
                return true;
            }
            if (!(a is null) && b is null)
            {
                return false;
            }
            if (a is null && !(b is null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(DataPointExtras_Mapping a, DataPointExtras_Mapping b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Folds all seven doubles and then the beam's Shape into the hash, with 0 for a null beam.
        /// The beam's polygon vertices are left out. This stays consistent with StandardEquals,
        /// which requires equal Shape values before two mappings can be equal.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((((((((17 * 31) + X.GetHashCode()) * 31 + Y.GetHashCode()) * 31 + Z.GetHashCode()) * 31 + ScanX.GetHashCode()) * 31 + BeamWidth.GetHashCode()) * 31 + BeamHeight.GetHashCode()) * 31 + BeamDepth.GetHashCode()) * 31 + (BeamShape is null ? 0 : BeamShape.Shape.GetHashCode());
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DataPointExtras_Mapping DPEOther = obj as DataPointExtras_Mapping;
            if (DPEOther is null)
            {
                return false;
            }
            return StandardEquals(DPEOther);
        }

        public bool Equals(DataPointExtras_Mapping OME)
        {
            if (OME is null)
            {
                return false;
            }

            return StandardEquals(OME);
        }

        /// <summary>
        /// Orders by Y first, then X, then Z, so rows sort before columns. For example, (X=5, Y=1)
        /// sorts before (X=2, Y=3) because 1 &lt; 3. ScanX and the beam fields are ignored, so
        /// CompareTo can return 0 for mappings that Equals reports as different. A null argument
        /// sorts before this instance.
        /// </summary>
        public int CompareTo(DataPointExtras_Mapping OtherMappingExtras)
        {
            if (OtherMappingExtras is null)
            {
                return 1;
            }
            int iCMP = 0;
            iCMP = Y.CompareTo(OtherMappingExtras.Y);
            if (iCMP != 0)
            {
                return iCMP;
            }
            iCMP = X.CompareTo(OtherMappingExtras.X);
            if (iCMP != 0)
            {
                return iCMP;
            }
            iCMP = Z.CompareTo(OtherMappingExtras.Z);
            return iCMP;
        }

        /// <summary>
        /// Compares all seven doubles with != in the order they are declared, and returns false at
        /// the first mismatch. The beam test follows below.
        /// </summary>
        private bool StandardEquals(DataPointExtras_Mapping OtherMappingExtras)
        {
            if (OtherMappingExtras is null)
            {
                return false;
            }

            if (X != OtherMappingExtras.X)
            {
                return false;
            }
            if (Y != OtherMappingExtras.Y)
            {
                return false;
            }
            if (Z != OtherMappingExtras.Z)
            {
                return false;
            }
            if (ScanX != OtherMappingExtras.ScanX)
            {
                return false;
            }
            if (BeamWidth != OtherMappingExtras.BeamWidth)
            {
                return false;
            }
            if (BeamHeight != OtherMappingExtras.BeamHeight)
            {
                return false;
            }
            if (BeamDepth != OtherMappingExtras.BeamDepth)
            {
                return false;
            }
            // BeamShape is compared by value, so a separate beam with the same shape and corners,
            // such as one read back from XML, still passes this test.
            if (!ReferenceEquals(BeamShape, OtherMappingExtras.BeamShape))
            {
                if (BeamShape is null || OtherMappingExtras.BeamShape is null)
                {
                    return false;
                }
                // Beams match only when the Shape values are equal and the vertex sequences hold
                // the same elements in the same order.
                if (BeamShape.Shape != OtherMappingExtras.BeamShape.Shape || !BeamShape.PolygonVertices.SequenceEqual(OtherMappingExtras.BeamShape.PolygonVertices))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same null handling as DataPointExtras.EqualityComparer, delegating non-null pairs to
        /// DataPointExtras_Mapping.Equals.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<DataPointExtras_Mapping>
        {
            public bool Equals(DataPointExtras_Mapping x, DataPointExtras_Mapping y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x is null && y is null)
                {
                    return true;
                }
                if (x is null)
                {
                    return false;
                }
                if (y is null)
                {
                    return false;
                }
                return x.Equals(y);
            }
            public int GetHashCode(DataPointExtras_Mapping x)
            {
                return x.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Two counts for one point, written under CA and CB. Each is left out of the XML when it is
    /// zero.
    /// </summary>
    [Serializable]
    public class DataPointExtras_Normalisation : IComparable<DataPointExtras_Normalisation>, IEquatable<DataPointExtras_Normalisation>
    {
        [XmlElement(ElementName = "CA")]
        public double Counts_MassA;

        [XmlElement(ElementName = "CB")]
        public double Counts_MassB;

        public bool ShouldSerializeCounts_MassA()
        {
            return (Counts_MassA != 0);
        }
        public bool ShouldSerializeCounts_MassB()
        {
            return (Counts_MassB != 0);
        }

        public DataPointExtras_Normalisation()
        {

        }

        /// <summary>
        /// Both fields are doubles, so this copy shares nothing with the original.
        /// </summary>
        public DataPointExtras_Normalisation Clone()
        {
            DataPointExtras_Normalisation O = new DataPointExtras_Normalisation
            {
                Counts_MassA = Counts_MassA,
                Counts_MassB = Counts_MassB,
            };
            return O;
        }

        public static bool operator ==(DataPointExtras_Normalisation a, DataPointExtras_Normalisation b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null && b is null)
            {
                return true;
            }
            if (!(a is null) && b is null)
            {
                return false;
            }
            if (a is null && !(b is null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(DataPointExtras_Normalisation a, DataPointExtras_Normalisation b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes Counts_MassA and then Counts_MassB with the same 17/31 scheme used by the
                // other types, wrapping on overflow.
                return ((((17 * 31) + Counts_MassA.GetHashCode()) * 31) + Counts_MassB.GetHashCode());
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DataPointExtras_Normalisation DPEOther = obj as DataPointExtras_Normalisation;
            if (DPEOther is null)
            {
                return false;
            }
            return StandardEquals(DPEOther);
        }

        public bool Equals(DataPointExtras_Normalisation OME)
        {
            if (OME is null)
            {
                return false;
            }

            return StandardEquals(OME);
        }

        /// <summary>
        /// Orders by Counts_MassA and uses Counts_MassB only to break ties. For example, (A=2, B=9)
        /// sorts before (A=3, B=0). A null argument sorts before this instance.
        /// </summary>
        public int CompareTo(DataPointExtras_Normalisation OtherNormalisationExtras)
        {
            if (OtherNormalisationExtras is null)
            {
                return 1;
            }
            int iCMP = 0;
            iCMP = Counts_MassA.CompareTo(OtherNormalisationExtras.Counts_MassA);
            if (iCMP != 0)
            {
                return iCMP;
            }
            iCMP = Counts_MassB.CompareTo(OtherNormalisationExtras.Counts_MassB);
            return iCMP;
        }

        /// <summary>
        /// Both counts must be exactly equal as doubles, with no tolerance.
        /// </summary>
        private bool StandardEquals(DataPointExtras_Normalisation OtherNormalisationExtras)
        {
            if (OtherNormalisationExtras is null)
            {
                return false;
            }

            if (Counts_MassA != OtherNormalisationExtras.Counts_MassA)
            {
                return false;
            }
            if (Counts_MassB != OtherNormalisationExtras.Counts_MassB)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same null handling as the other nested comparers, delegating non-null pairs to
        /// DataPointExtras_Normalisation.Equals.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<DataPointExtras_Normalisation>
        {
            public bool Equals(DataPointExtras_Normalisation x, DataPointExtras_Normalisation y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x is null && y is null)
                {
                    return true;
                }
                if (x is null)
                {
                    return false;
                }
                if (y is null)
                {
                    return false;
                }
                return x.Equals(y);
            }
            public int GetHashCode(DataPointExtras_Normalisation x)
            {
                return x.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Stores one double per data view, with the list position as the view index. NaN or infinity
    /// at a position means that view has no value.
    /// </summary>
    [Serializable]
    public class DataPointExtras_DataViews : IComparable<DataPointExtras_DataViews>, IEquatable<DataPointExtras_DataViews>
    {
        /// <summary>
        /// The list may be null, shorter than the highest view index in use, or padded with NaN.
        /// The methods below treat all three as "no value" for the missing indices.
        /// </summary>
        [XmlElement(ElementName = "DVLS")]
        public List<double> DataValuesCounts;

        public bool ShouldSerializeDataValues()
        {
            return AnyViews();
        }

        /// <summary>
        /// Scans the list for the first finite entry. A null list, an empty list, or a list made
        /// only of NaN and infinities gives false.
        /// </summary>
        public bool AnyViews()
        {
            if (DataValuesCounts is null)
            {
                return false;
            }
            for (int C = 0; C < DataValuesCounts.Count; C++)
            {
                if (!double.IsNaN(DataValuesCounts[C]) && !double.IsInfinity(DataValuesCounts[C]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns false for a negative index, a null list or an index past the end, so callers can
        /// ask about any index without guarding it. Otherwise the entry must be finite, and a NaN
        /// padding slot reads as absent.
        /// </summary>
        public bool ViewPresent(int ViewIndex)
        {
            if (ViewIndex < 0)
            {
                return false;
            }
            if (DataValuesCounts is null)
            {
                return false;
            }
            if (ViewIndex >= DataValuesCounts.Count)
            {
                return false;
            }
            return !double.IsNaN(DataValuesCounts[ViewIndex]) && !double.IsInfinity(DataValuesCounts[ViewIndex]);
        }
        /// <summary>
        /// Drops the whole list, so AnyViews and ViewPresent report nothing afterwards.
        /// </summary>
        public void Clear()
        {
            DataValuesCounts = null;
        }
        /// <summary>
        /// For example, with a list of count 2, Clear(4) first pads it to count 5 and then removes
        /// index 4, leaving count 4. Indices outside 0 to 499 throw from CheckLength.
        /// </summary>
        public void Clear(int ViewIndex)
        {
            // The list is padded first so that ViewIndex exists. RemoveAt then deletes that entry,
            // so every later view moves down one index, as its key does in DataList.ClearDataView.
            EnsureListIsLongEnough(ViewIndex + 1);
            DataValuesCounts.RemoveAt(ViewIndex);
        }
        /// <summary>
        /// Grows the list as needed before writing. For example, Set(3, 2.5) on a null list gives
        /// [NaN, NaN, NaN, 2.5]. ViewIndex -1 (length 0) and ViewIndex 500 (length 501) both throw,
        /// so valid indices run from 0 to 499.
        /// </summary>
        public void Set(int ViewIndex, double Value)
        {
            EnsureListIsLongEnough(ViewIndex + 1);
            DataValuesCounts[ViewIndex] = Value;
        }
        /// <summary>
        /// The length is checked before the list is created or grown, so a rejected length leaves
        /// the list unchanged. Every new slot is filled with NaN so that it reads as "no value" in
        /// ViewPresent and AnyViews.
        /// </summary>
        public void EnsureListIsLongEnough(int Length)
        {
            CheckLength(Length);
            if (DataValuesCounts is null)
            {
                DataValuesCounts = new List<double>(Length);
            }
            while (DataValuesCounts.Count < Length)
            {
                DataValuesCounts.Add(double.NaN);
            }
        }
        /// <summary>
        /// The allowed lengths run from 1 to 500 inclusive. Values outside that range throw a plain
        /// Exception rather than an argument exception.
        /// </summary>
        private void CheckLength(int Length)
        {
            if (Length < 1)
            {
                throw new Exception("Invalid length for DataView values list.");
            }
            if (Length > 500)
            {
                throw new Exception("Maximum length of DataView values list is 500.");
            }
        }

        public DataPointExtras_DataViews()
        {

        }

        /// <summary>
        /// Builds a new list with the same entries in the same order, so later calls to Set or
        /// Clear on either object do not affect the other. A null list stays null in the copy.
        /// </summary>
        public DataPointExtras_DataViews Clone()
        {
            DataPointExtras_DataViews O = new DataPointExtras_DataViews();
            if (DataValuesCounts != null)
            {
                O.DataValuesCounts = new List<double>(DataValuesCounts.Count);
                for (int i = 0; i < DataValuesCounts.Count; i++)
                {
                    O.DataValuesCounts.Add(DataValuesCounts[i]);
                }
            }
            return O;
        }

        public static bool operator ==(DataPointExtras_DataViews a, DataPointExtras_DataViews b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null && b is null)
            {
                return true;
            }
            if (!(a is null) && b is null)
            {
                return false;
            }
            if (a is null && !(b is null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(DataPointExtras_DataViews a, DataPointExtras_DataViews b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Mixes each index with its value, so the same values at different positions give
        /// different hashes. A null list and an empty list both hash to 17, yet StandardEquals
        /// reports them as unequal. That is allowed, because only equal objects need equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int H = 17;

                if (DataValuesCounts != null)
                {
                    for (int i = 0; i < DataValuesCounts.Count; i++)
                    {
                        H = H * 31 + i.GetHashCode();
                        H = H * 31 + DataValuesCounts[i].GetHashCode();
                    }
                }

                return H;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DataPointExtras_DataViews DPEOther = obj as DataPointExtras_DataViews;
            if (DPEOther is null)
            {
                return false;
            }
            return StandardEquals(DPEOther);
        }

        public bool Equals(DataPointExtras_DataViews OtherDataViews)
        {
            if (OtherDataViews is null)
            {
                return false;
            }

            return StandardEquals(OtherDataViews);
        }

        public int CompareTo(DataPointExtras_DataViews OtherDataViews)
        {
            // can't meaningfully compare these
            return 0;
        }

        /// <summary>
        /// A null list on both sides is equal. A null list against a non-null one is unequal, even
        /// when the non-null list is empty or holds only NaN.
        /// </summary>
        private bool StandardEquals(DataPointExtras_DataViews OtherDataViews)
        {
            if (OtherDataViews is null)
            {
                return false;
            }

            if (DataValuesCounts == null && OtherDataViews.DataValuesCounts == null)
            {
                return true;
            }
            if (DataValuesCounts == null && OtherDataViews.DataValuesCounts != null)
            {
                return false;
            }
            if (DataValuesCounts != null && OtherDataViews.DataValuesCounts == null)
            {
                return false;
            }
            // The lengths must match exactly. For example, [5] and [5, NaN] are unequal even
            // though ViewPresent gives the same answer for every index.
            if (DataValuesCounts.Count != OtherDataViews.DataValuesCounts.Count)
            {
                return false;
            }
            for (int i = 0; i < DataValuesCounts.Count; i++)
            {
                // double.Equals is used instead of ==, because it treats NaN as equal to NaN. Two
                // lists with unset NaN slots at the same positions therefore still compare as
                // equal.
                if (!DataValuesCounts[i].Equals(OtherDataViews.DataValuesCounts[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same null handling as the other nested comparers, delegating non-null pairs to
        /// DataPointExtras_DataViews.Equals.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<DataPointExtras_DataViews>
        {
            public bool Equals(DataPointExtras_DataViews x, DataPointExtras_DataViews y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x is null && y is null)
                {
                    return true;
                }
                if (x is null)
                {
                    return false;
                }
                if (y is null)
                {
                    return false;
                }
                return x.Equals(y);
            }
            public int GetHashCode(DataPointExtras_DataViews x)
            {
                return x.GetHashCode();
            }
        }

    }
}
