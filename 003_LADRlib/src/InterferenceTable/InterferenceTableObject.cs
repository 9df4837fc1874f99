using System;

using System.Linq;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;
using System.Xml.Serialization;


namespace LADRlib.InterferenceTable
{
    /// <summary>
    /// One table row: a source isotope that adds a signal at a target mass, as a fraction of the
    /// source count rate.
    /// </summary>
    [Serializable]
    public class InterferenceTableObject
    {
        /// <summary>
        /// Isotope where interference measures at
        /// </summary>
        public Isotope MassAndSymbol;

        /// <summary>
        /// Isotope where interference originates from
        /// </summary>
        public Isotope SourceMassAndSymbol;

        /// <summary>
        /// Interference Rate of the Base isotope in cps
        /// </summary>
        public Double BaseProductionRate;

        public InterferenceType TypeOfInterference;

        public InterferenceTableObject Clone()
        {
            InterferenceTableObject ans = new InterferenceTableObject();
            // Throws when either isotope is null.
            ans.MassAndSymbol = this.MassAndSymbol.Clone();
            ans.SourceMassAndSymbol = this.SourceMassAndSymbol.Clone();
            ans.BaseProductionRate = this.BaseProductionRate;
            ans.TypeOfInterference = this.TypeOfInterference;
            return ans;
        }
    }
}
