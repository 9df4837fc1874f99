/*
 * Holds the settings for common lead removal: the correction model, the common lead composition,
 * and an optional custom age or custom isotope composition. Clone copies them, Equals compares
 * them, and ToString builds a short label from both enum choices.
 */
using System;
using LADRlib;
using LADRlib.MathLib;
using LADRlib.Chem;
namespace LADRlib.Processing.CommonLeadRemoval
{
	//This object stores common lead options.
	[Serializable]
	public class CommonLeadOptions
	{
		public CommonLeadRemovalModel CorrectionModel;
		public CommonLeadCompositionModel CommonLeadComposition;
		/// <summary>
		/// Equals reads this only when CommonLeadComposition is StaceyKramersCustomAge.
		/// </summary>
		public Value StaceyKramersCustomAge = null;
		/// <summary>
		/// Equals reads this only when CommonLeadComposition is Custom.
		/// </summary>
		public IsotopeSystem CustomCommonLeadComposition = null;
		public CommonLeadOptions ()
        {

		}
		/// <summary>
		/// Enum fields are assigned directly, while each reference field is set from its own Clone
		/// only when non-null and is left null otherwise.
		/// </summary>
		public CommonLeadOptions Clone()
        {
			CommonLeadOptions rval = new CommonLeadOptions();
			rval.CorrectionModel = this.CorrectionModel;
			rval.CommonLeadComposition = this.CommonLeadComposition;
			if (this.StaceyKramersCustomAge != null)
            {
				rval.StaceyKramersCustomAge = this.StaceyKramersCustomAge.Clone();
            }
			if (this.CustomCommonLeadComposition != null)
            {
				rval.CustomCommonLeadComposition = this.CustomCommonLeadComposition.Clone();
            }
			return rval;

        }
		/// <summary>
		/// Returns true for every model other than None, including any value outside the listed
		/// cases.
		/// </summary>
		public bool AnyCommonLeadRemoval()
        {
			return (this.CorrectionModel != CommonLeadRemovalModel.None);
        }
		public bool Equals(CommonLeadOptions o)
        {
			if (o == null)
            {
				return false;
            }
			if (o.CorrectionModel != this.CorrectionModel)
            {
				return false;
            }
			if (o.CommonLeadComposition != this.CommonLeadComposition)
            {
				return false;
            }
			// The custom fields count only when the chosen composition uses them, so two options
			// that differ only in an unused field are equal.
			if (this.CommonLeadComposition == CommonLeadCompositionModel.StaceyKramersCustomAge && !o.StaceyKramersCustomAge.Equals(this.StaceyKramersCustomAge))
            {
				return false;
            }
			if (this.CommonLeadComposition == CommonLeadCompositionModel.Custom && !o.CustomCommonLeadComposition.Equals(this.CustomCommonLeadComposition))
            {
				return false;
            }
			return true;
        }
		private string GetCPbComposition()
        {
			switch (this.CommonLeadComposition)
            {
				default: //This isn't supposed to happen.
					return "";
				case CommonLeadCompositionModel.Custom:
					return "Custom";
				case CommonLeadCompositionModel.StaceyKramersRMAge:
					return "SK75-RM Age";
				case CommonLeadCompositionModel.StaceyKramersCustomAge:
					return "SK75-Custom Age";

            }
        }
		/// <summary>
		/// For example, v1_208 with Custom gives "208 (CPb=Custom)", while None ignores the
		/// composition.
		/// </summary>
		public override string ToString()
        {
			switch (this.CorrectionModel)
            {
				default:
					return "Unknown";
				case CommonLeadRemovalModel.None:
					return "No CPb Removal";
				case CommonLeadRemovalModel.v1_207206:
					return "207/206 (CPb=" + this.GetCPbComposition() + ")";
				case CommonLeadRemovalModel.v1_208:
					return "208 (CPb=" + this.GetCPbComposition() + ")";
				case CommonLeadRemovalModel.v1_204:
					return "204 (CPb=" + this.GetCPbComposition() + ")";
            }
        }
	}
}
