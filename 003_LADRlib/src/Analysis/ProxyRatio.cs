using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Xml.Serialization;

using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Calibration;

namespace LADRlib.Analysis
{

	/// <summary>
	/// Stands for Proxy Mass Substitution Ratio.
	/// Extends PMS to relate two PMSs, which helps calculate the 
	/// conversion factor based on a final ratio.
	/// This appears to need to be serializable for whatever reason?
	/// </summary>
	[Serializable]
	public class ProxyRatio : IEquatable<ProxyRatio>
	{

		[XmlElement(ElementName = "PRA")]
		public ProxyRule ProxyA = null;
		[XmlElement(ElementName = "PRB")]
		public ProxyRule ProxyB = null;

		/// <summary>
		/// This is not serialized and takes no part in equality or the hash. Only Clone carries it
		/// over.
		/// </summary>
		[XmlIgnore]
		public Error ConversionUncertainty = null;

		public ProxyRatio()
		{
		}
		public bool ShouldSerializeProxyA()
		{
			return ProxyA != null;
		}
		public bool ShouldSerializeProxyB()
		{
			return ProxyB != null;
		}

		[XmlIgnore]
		public IsotopeRatio MeasuredRatio
		{
			get
			{
				// This will be wrong if ProxyA and ProxyB are reversed.
				// Use the order that's numerically proper instead.
				if (ProxyA == null || ProxyA.Proxy == null || ProxyB == null || ProxyB.Proxy == null) { return null; }
				// The source masses form A over B here, and EffectiveRatio does the same with
				// output masses. Both give null if either rule or its proxy is missing.
				return new IsotopeRatio(
					this.ProxyA.Proxy.SourceMass,
					this.ProxyB.Proxy.SourceMass);
			}
		}
		[XmlIgnore]
		public IsotopeRatio EffectiveRatio
		{
			get
			{

				if (ProxyA == null || ProxyA.Proxy == null || ProxyB == null || ProxyB.Proxy == null) { return null; }
				return new IsotopeRatio(
					this.ProxyA.Proxy.OutputMass,
					this.ProxyB.Proxy.OutputMass);
			}
		}
		[XmlIgnore]
		public Value ConversionFactor
		{
			get
			{
				// Conversion factor is only valid for both parts of the ratio being used.
				// If one is not being used, return 1.
				Value theResult = new Value(1, 0);
				// Only AnySubstitution is checked, not the rule's Never setting or threshold, so a
				// side set to Never still contributes its factor. With A at 2.0 and B at 4.0 the
				// result is 0.5. With only A substituting it is 2.0, and with neither it stays
				// Value(1, 0).
				if (ProxyA != null && ProxyA.Proxy != null && ProxyA.Proxy.AnySubstitution())
				{
					theResult = ValueMath.Multiply(theResult, ProxyA.Proxy.ConversionFactor);
				}
				if (ProxyB != null && ProxyB.Proxy != null && ProxyB.Proxy.AnySubstitution())
				{
					theResult = ValueMath.Divide(theResult, ProxyB.Proxy.ConversionFactor);
				}
				return theResult;
			}
		}

		public ProxyRatio Clone()
		{
			ProxyRatio theClone = new ProxyRatio();
			if (ProxyA != null)
			{
				theClone.ProxyA = ProxyA.Clone();
			}
			if (ProxyB != null)
			{
				theClone.ProxyB = ProxyB.Clone();
			}
			if (ConversionUncertainty != null)
			{
				theClone.ConversionUncertainty = ConversionUncertainty.Clone();
			}
			return theClone;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (ProxyA != null)
			{
				sb.Append(ProxyA.ToString());
			}
			if (ProxyB != null)
			{
				sb.Append(ProxyB.ToString());
			}
			return sb.ToString();
		}

		/// <summary>
		/// True when either side is enabled. Each side is applied on its own through SubstituteA or
		/// SubstituteB.
		/// </summary>
		public bool IsEnabled()
		{
			return IsEnabledA() || IsEnabledB();
		}

		public bool IsEnabledA()
		{
			if (ProxyA == null) { return false; }
			if (!ProxyA.IsEnabled()) { return false; }
			return true;
		}
		public bool IsEnabledB()
		{
			if (ProxyB == null) { return false; }
			if (!ProxyB.IsEnabled()) { return false; }
			return true;
		}

		public bool IsFiltering()
		{
			return IsFilteringA() || IsFilteringB();
		}
		public bool IsFilteringA()
		{
			if (!IsEnabledA()) { return false; }
			if (ProxyA == null) { return false; }
			return ProxyA.IsFiltering();
		}
		public bool IsFilteringB()
		{
			if (!IsEnabledB()) { return false; }
			if (ProxyB == null) { return false; }
			return ProxyB.IsFiltering();
		}

		public DataPoint SubstituteA(
			DataPoint MassDP,
			DataList ProxyMassDataSource,
			CalNormPairingStrategy PairingStrategy
			)
		{
			// A disabled side returns MassDP as is, without touching the data source.
			if (!this.IsEnabledA()) { return MassDP; }
			return ProxyA.Substitute(MassDP, ProxyMassDataSource, PairingStrategy);
		}
		public DataPoint SubstituteB(
			DataPoint MassDP,
			DataList ProxyMassDataSource,
			CalNormPairingStrategy PairingStrategy
			)
		{
			if (!this.IsEnabledB()) { return MassDP; }
			return ProxyB.Substitute(MassDP, ProxyMassDataSource, PairingStrategy);
		}

		/// <summary>
		/// Checks this PPR over the SRM and updates sample mass to output mass 
		/// conversion factors across all possible spikes, if possible.
		/// </summary>
		/// <param name="SRM">SRM to reference.</param>
		/// <param name="ErrorMessage">Helpful message.</param>
		/// <returns>True if all references were valid and the factors update, if possible.</returns>
		public bool UpdateFactors(SRM.SRM SRM, out string ErrorMessage)
		{
			// A is updated before B, and the first failure returns at once. After A fails, B is
			// not attempted and the message names A's proxy.
			if (SRM != null)
			{
				if (IsEnabledA())
				{
					// Update A
					if (!this.ProxyA.UpdateFactor(SRM, out ErrorMessage))
					{
						return false;
					}
				}
				if (IsEnabledB())
				{
					// Update B
					if (!this.ProxyB.UpdateFactor(SRM, out ErrorMessage))
					{
						return false;
					}
				}
			}
			// A null SRM, or neither side enabled, returns true without changing either factor.
			ErrorMessage = "";
			return true;
		}

		#region === Object overrides.
		public static bool operator ==(ProxyRatio a, ProxyRatio b)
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
		public static bool operator !=(ProxyRatio a, ProxyRatio b)
		{
			return !(a == b);
		}
		public override bool Equals(object obj)
		{

			if (obj == null)
			{
				return false;
			}
			ProxyRatio aPR = obj as ProxyRatio;
			if ((object)aPR == null)
			{
				return false;
			}
			return StandardEquals(aPR);
		}
		public bool Equals(ProxyRatio aPR)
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
				// A null side is skipped, matching StandardEquals, where two null sides compare
				// equal. ConversionUncertainty does not feed the hash.
				if (ProxyA != null)
				{
					hash = (hash * 31) + ProxyA.GetHashCode();
				}
				if (ProxyB != null)
				{
					hash = (hash * 31) + ProxyB.GetHashCode();
				}
			}
			return hash;
		}
		private bool StandardEquals(ProxyRatio OtherPR)
		{
			if ((object)OtherPR == null)
			{
				return false;
			}

			if (this.ProxyA != null || OtherPR.ProxyA != null)
			{
				// One is not null.
				if (this.ProxyA == null && OtherPR.ProxyA != null)
				{
					return false;
				}
				if (this.ProxyA != null && OtherPR.ProxyA == null)
				{
					return false;
				}

				// N has neither.
				if (!this.ProxyA.Equals(OtherPR.ProxyA)) { return false; }
			}
			if (this.ProxyB != null || OtherPR.ProxyB != null)
			{
				// One is not null.
				if (this.ProxyB == null && OtherPR.ProxyB != null)
				{
					return false;
				}
				if (this.ProxyB != null && OtherPR.ProxyB == null)
				{
					return false;
				}

				// N has neither.
				if (!this.ProxyB.Equals(OtherPR.ProxyB)) { return false; }
			}

			return true;
		}
		#endregion
		/// <summary>
		/// Necessary for List.IndexOf and other list functions that rely on Equals.
		/// </summary>
		public class EqualityComparer : IEqualityComparer<ProxyRatio>
		{

			public bool Equals(ProxyRatio x, ProxyRatio y)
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

			public int GetHashCode(ProxyRatio x)
			{
				return x.GetHashCode();
			}
		}

	}

}
