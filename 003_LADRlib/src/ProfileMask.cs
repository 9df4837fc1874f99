/*
 * Holds seven switches, each selecting one section of a profile, and all seven start out true.
 * ToString joins the names of the selected sections with ", " in a fixed order and returns an
 * empty string when none is selected. Set copies the switches from a ProfileParts flags value,
 * SetAll and SetForSave turn every switch on, and ClearAll turns every switch off.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib
{
    [Serializable]
    public class ProfileMask
    {
        public bool TimingTemplates = true;
        public bool SRMs = true;
        public bool QuantSetups = true;
        public bool PlotAppearance = true;
        public bool Options = true;
        public bool Interferences = true;
        public bool MassMappings = true;

        public override string ToString()
        {
            // The order here is fixed and differs from the field order. For example, with only
            // SRMs and MassMappings on, the result is "SRMs, Mass Mappings".
            List<string> Parts = new List<string>();
            if (Options) Parts.Add("Options");
            if (SRMs) Parts.Add("SRMs");
            if (TimingTemplates) Parts.Add("Timing Templates");
            if (QuantSetups) Parts.Add("Quant Setups");
            if (PlotAppearance) Parts.Add("Plot Appearance");
            if (Interferences) Parts.Add("Interferences");
            if (MassMappings) Parts.Add("Mass Mappings");
            return string.Join(", ", Parts.ToArray());
        }

        public ProfileMask Clone()
        {
            // Copies all seven switches into a new, independent mask.
            return new ProfileMask() { Options = this.Options, SRMs = this.SRMs, TimingTemplates = this.TimingTemplates, QuantSetups = this.QuantSetups, PlotAppearance = this.PlotAppearance, Interferences = this.Interferences, MassMappings = this.MassMappings };
        }

        public void Set(ProfileParts Parts)
        {
            // Each switch is assigned outright rather than combined with its old value, so any
            // part missing from Parts turns off. For example, Parts = Options | SRMs leaves only
            // those two switches on.
            Options = Parts.HasFlag(ProfileParts.Options);
            SRMs = Parts.HasFlag(ProfileParts.SRMs);
            TimingTemplates = Parts.HasFlag(ProfileParts.TimingTemplates);
            QuantSetups = Parts.HasFlag(ProfileParts.QuantSetups);
            PlotAppearance = Parts.HasFlag(ProfileParts.PlotAppearance);
            Interferences = Parts.HasFlag(ProfileParts.Interferences);
            MassMappings = Parts.HasFlag(ProfileParts.MassMappings);
        }

        public void SetAll()
        {
            Options = true;
            SRMs = true;
            TimingTemplates = true;
            QuantSetups = true;
            PlotAppearance = true;
            Interferences = true;
            MassMappings = true;
        }

        public void ClearAll()
        {
            Options = false;
            SRMs = false;
            TimingTemplates = false;
            QuantSetups = false;
            PlotAppearance = false;
            Interferences = false;
            MassMappings = false;
        }

        /// <summary>
        /// Updates this ProfileMask to represent the parts that need saving.
        /// </summary>
        public void SetForSave()
        {
            // Turns on all seven switches, giving the same result as SetAll.
            Options = true;
            SRMs = true;
            TimingTemplates = true;
            QuantSetups = true;
            PlotAppearance = true;
            Interferences = true;
            MassMappings = true;
        }
    }
}
