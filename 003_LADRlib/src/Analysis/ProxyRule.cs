using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LADRlib.MathLib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Calibration;
using LADRlib.SRM;
using LADRlib.Misc;

using System.Xml.Serialization;

namespace LADRlib.Analysis
{

	/// <summary>
	/// A way to define how a mass should plug 
	/// into a proxy mass substitution rule.
	/// </summary>
	[Serializable]
	public class ProxyRule : IEquatable<ProxyRule>
	{

		/// <summary>
		/// The ProxyMass this rule relates to.
		/// </summary>
		[XmlElement(ElementName = "P")]
		public ProxyMass Proxy = null;
		/// <summary>
		/// When to use a Proxy mass when substituting for a Mass.
		/// </summary>
		[XmlElement(ElementName = "PRT")]
		public double ProxyRuleThreshold = 0;
		/// <summary>
		/// How the threshold is applied.
		/// </summary>
		[XmlElement(ElementName = "BGR")]
		public ProxyBackgroundRule BackgroundRule = ProxyBackgroundRule.AllSignal;
		/// <summary>
		/// When to use a Proxy mass when substituting for a Mass.
		/// </summary>
		[XmlElement(ElementName = "PSR")]
		public ProxySubstitutionRule ProxySubRule = ProxySubstitutionRule.Always;
		/// <summary>
		/// Whether the threshold is in CPS or Counts.
		/// </summary>
		[XmlElement(ElementName = "TT")]
		public DataPointDataType ThresholdType = DataPointDataType.CPS;
		
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor. The field initializers supply
		/// the defaults that the ShouldSerialize methods leave out.
		/// </summary>
		public ProxyRule()
		{
		}

		public bool ShouldSerializeProxy()
		{
			return Proxy != null;
		}
		public bool ShouldSerializeProxyRule()
		{
			return ProxySubRule != ProxySubstitutionRule.Always;
		}
		/// <summary>
		/// A member still at its initializer value is left out of the XML, and on reading the
		/// initializer restores it, so only changed settings are written.
		/// </summary>
		public bool ShouldSerializeProxyRuleThreshold()
		{
			return ProxyRuleThreshold != 0;
		}
		public bool ShouldSerializeThresholdType()
		{
			return ThresholdType != DataPointDataType.CPS;
		}
		public bool ShouldSerializeBackgroundRule()
		{
			return BackgroundRule != ProxyBackgroundRule.AllSignal;
		}

		public ProxyRule Clone()
		{
			// The ProxyMass goes through its own Clone instead of being shared by reference. The
			// other members are value copies.
			ProxyRule theClone = new ProxyRule();
			if (Proxy != null)
			{
				theClone.Proxy = Proxy.Clone();
			}
			theClone.ProxySubRule = ProxySubRule;
			theClone.ProxyRuleThreshold = ProxyRuleThreshold;
			theClone.ThresholdType = ThresholdType;
			theClone.BackgroundRule = BackgroundRule;

			return theClone;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// A rule whose proxy makes no substitution prints as an empty string. Otherwise the
			// enums are appended as integer codes, with no separators.
			if (Proxy != null && Proxy.AnySubstitution())
			{
				sb.Append(Proxy.ToString());
				sb.Append(Convert.ToInt32(this.ProxySubRule));
				sb.Append(this.ProxyRuleThreshold);
				sb.Append(Convert.ToInt32(this.ThresholdType));
				sb.Append(Convert.ToInt32(this.BackgroundRule));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Enabled needs a proxy, at least one substitution on it, and any rule but Never.
		/// </summary>
		public bool IsEnabled()
		{
			if (Proxy == null) { return false; }
			if (!Proxy.AnySubstitution()) { return false; }
			if (this.ProxySubRule == ProxySubstitutionRule.Never) { return false; }
			return true;
		}

		/// <summary>
		/// Always substitutes every point and Never is already disabled, so only ThresholdOver and
		/// ThresholdUnder count as filtering.
		/// </summary>
		public bool IsFiltering()
		{
			if (!IsEnabled()) { return false; }
			if (ProxySubRule == ProxySubstitutionRule.Always) { return false; }
			return true;
		}

		/// <summary>
		/// Converts the threshold type to a data point data type.
		/// </summary>
		private DataPointDataType GetThresholdDataType()
		{
			// Any other DataPointDataType throws, so ThresholdType must be Counts or CPS.
			switch (this.ThresholdType)
			{
				case DataPointDataType.Counts:
					return DataPointDataType.Counts;
				case DataPointDataType.CPS:
					return DataPointDataType.CPS;
			}
			throw new Exception("Unsupported threshold type.");
		}

		public DataPoint Substitute(
			DataPoint MassDP,
			DataList ProxyMassDataSource,
			CalNormPairingStrategy PairingStrategy
			)
		{

			// A null point gives null before any other check, even when the rule is disabled.
			if (MassDP == null) { return null; }

			// Perform substitution in all-scalar style.
			if (this.Proxy == null) { return MassDP; }
			if (!IsEnabled()) { return MassDP; }

			// These checks run only for an enabled rule, so a disabled rule accepts a null or
			// mismatched data source.
			if (ProxyMassDataSource == null) { throw new Exception("Unable to perform proxy mass substitution without a non-null data source. Check references before calling method."); }
			if (ProxyMassDataSource.Element != Proxy.SourceMass) { throw new Exception("Unable to perform proxy mass substitution because data source mass does not match proxy source mass. Reference mix-up?"); }

			bool WantsSubstitution = false;
			switch (this.ProxySubRule)
			{
				case ProxySubstitutionRule.Never:
					WantsSubstitution = false;
					break;
				case ProxySubstitutionRule.Always:
					WantsSubstitution = true;
					break;
				// The comparisons are strict. A point exactly at the threshold keeps its own
				// signal under both Over and Under.
				case ProxySubstitutionRule.ThresholdOver:
					WantsSubstitution = MassDP.Get(GetThresholdDataType()).Number > this.ProxyRuleThreshold;
					break;
				case ProxySubstitutionRule.ThresholdUnder:
					WantsSubstitution = MassDP.Get(GetThresholdDataType()).Number < this.ProxyRuleThreshold;
					break;
				default:
					throw new Exception("Unsupported proxy mass substitution rule.");
			}

			if (!WantsSubstitution)
			{
				return MassDP;
			}

			// Get the proxy DP from the data source.
			DataPoint ProxyDP = ProxyMassDataSource.GetDataPoint(MassDP, PairingStrategy);

			// Do the actual substitution.
			return Substitute(Proxy, MassDP, ProxyDP);
		}

		private DataPoint Substitute(
			ProxyMass Proxy,
			DataPoint MassDP,
			DataPoint ProxyDP
			)
		{
			// A missing paired proxy point gives null, not the unsubstituted MassDP.
			if (MassDP == null) { return null; }
			if (ProxyDP == null) { return null; }
			if (Proxy == null) { throw new Exception("Proxy cannot be null."); }
			// Substitute proxy rate, in CPS, using factor.
			DataPoint returnBG = MassDP.Clone();
			// Only CPS is replaced, and on MassDP.Clone() rather than MassDP. For example, 1000
			// CPS on the proxy with a factor of 0.5 gives 500 CPS.
			returnBG.Set(DataPointDataType.CPS, ValueMath.Multiply(ProxyDP.Get(DataPointDataType.CPS), Proxy.ConversionFactor));
			return returnBG;
		}

		/// <summary>
		/// Checks this PPR over the SRM and updates sample mass to output mass 
		/// conversion factors across all possible spikes, if possible.
		/// </summary>
		/// <param name="SRM">SRM to reference.</param>
		/// <param name="ErrorMessage">Helpful message.</param>
		/// <returns>True if all references were valid and the factor updates, if possible.</returns>
		public bool UpdateFactor(SRM.SRM SRM, out string ErrorMessage)
		{
			// A null SRM or a disabled rule counts as success, with an empty message, and leaves
			// the factor as it was.
			if (SRM != null)
			{
				if (this.IsEnabled())
				{
					if (!this.Proxy.UpdateFactor(SRM))
					{
						ErrorMessage = "Unable to update proxy mass factor for \"" + this.Proxy.ToString() + "\" because SRM \"" + SRM.UniqueName + "\" does not contain the required ratio.";
						return false;
					}
				}
			}
			ErrorMessage = "";
			return true;
		}

		#region === Object overrides.
		public static bool operator ==(ProxyRule a, ProxyRule b)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(a, b))
			{
				return true;
			}
			// If one is null, but not both, return false.
			if (((object)a == null) && ((object)b == null))
			{
				return true;
			}
			if (((object)a != null) && ((object)b == null))
			{
				return false;
			}
			if (((object)a == null) && ((object)b != null))
			{
				return false;
			}
			return a.StandardEquals(b);
		}
		public static bool operator !=(ProxyRule a, ProxyRule b)
		{
			return !(a == b);
		}
		public override bool Equals(object obj)
		{

			if (obj == null)
			{
				return false;
			}
			ProxyRule aPR = obj as ProxyRule;
			if ((object)aPR == null)
			{
				return false;
			}
			return StandardEquals(aPR);
		}
		public bool Equals(ProxyRule aPR)
		{
			if ((object)aPR == null)
			{
				return false;
			}
			return StandardEquals(aPR);
		}
		public override int GetHashCode()
		{
			int hash = 17;
			unchecked
			{
				if (Proxy != null)
				{
					hash = (hash * 31) + Proxy.GetHashCode();
				}
				// A null Proxy is skipped, matching StandardEquals, where two null proxies compare
				// equal. All five fields feed the hash just as they feed equality.
				hash = (hash * 31) + ProxySubRule.GetHashCode();
				hash = (hash * 31) + ProxyRuleThreshold.GetHashCode();
				hash = (hash * 31) + ThresholdType.GetHashCode();
				hash = (hash * 31) + BackgroundRule.GetHashCode();
			}
			return hash;
		}
		private bool StandardEquals(ProxyRule OtherPR)
		{
			if ((object)OtherPR == null)
			{
				return false;
			}

			if (this.Proxy != null || OtherPR.Proxy != null)
			{
				// One is not null.
				if (this.Proxy == null && OtherPR.Proxy != null)
				{
					return false;
				}
				if (this.Proxy != null && OtherPR.Proxy == null)
				{
					return false;
				}

				// N has neither.
				if (!this.Proxy.Equals(OtherPR.Proxy)) { return false; }
			}

			if (this.ProxySubRule != OtherPR.ProxySubRule) { return false; }
			if (this.ProxyRuleThreshold != OtherPR.ProxyRuleThreshold) { return false; }
			if (this.ThresholdType != OtherPR.ThresholdType) { return false; }
			if (this.BackgroundRule != OtherPR.BackgroundRule) { return false; }

			return true;
		}
		#endregion
		/// <summary>
		/// Necessary for List.IndexOf and other list functions that rely on Equals.
		/// </summary>
		public class EqualityComparer : IEqualityComparer<ProxyRule>
		{

			public bool Equals(ProxyRule x, ProxyRule y)
			{
				// Treat as same instance.
				if (object.ReferenceEquals(x, y))
				{
					return true;
				}
				// Check for both being null.
				if ((object)x == null && (object)y == null)
				{
					return true;
				}
				// Check for one being null.
				if ((object)x == null) { return false; }
				if ((object)y == null) { return false; }

				// All references are valid, determine equivalency.
				// Compare each field of X with the same field of Y for equality.
				return x.Equals(y);
			}

			public int GetHashCode(ProxyRule x)
			{
				return x.GetHashCode();
			}
		}

	}
}
