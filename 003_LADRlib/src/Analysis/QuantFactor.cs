using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Xml.Serialization;

using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Chem;

namespace LADRlib.Analysis
{
	/// <summary>
	/// Stands for Quant Conversion Factor.
	/// Used for maintaining profile data and XML.
	/// This appears to need to be serializable for whatever reason?
	/// </summary>
	[Serializable]
	public class QuantFactor : IEquatable<QuantFactor>
	{

		[XmlElement(ElementName = "PA")]
		public ProxyMass ProxyA = null;
		[XmlElement(ElementName = "PB")]
		public ProxyMass ProxyB = null;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor alongside the IsotopeRatio one.
		/// </summary>
		public QuantFactor()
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
				// This gives null if either side is missing. ProxyA is always the numerator.
				if (ProxyA == null | ProxyB == null) { return null; }
				return new IsotopeRatio(
					this.ProxyA.SourceMass,
					this.ProxyB.SourceMass);
			}
		}
		[XmlIgnore]
		public IsotopeRatio EffectiveRatio
		{
			get
			{

				if (ProxyA == null | ProxyB == null) { return null; }
				return new IsotopeRatio(
					this.ProxyA.OutputMass,
					this.ProxyB.OutputMass);
			}
		}
		[XmlIgnore]
		public Value ConversionFactor
		{
			get
			{
				// A side without a substitution counts as 1. With A at 2.0 and B at 4.0 the result
				// is 0.5. There is no rule layer here, so AnySubstitution alone decides.
				Value theResult = new Value(1, 0);
				if (ProxyA != null && ProxyA.AnySubstitution())
				{
					theResult = ValueMath.Multiply(theResult, ProxyA.ConversionFactor);
				}
				if (ProxyB != null && ProxyB.AnySubstitution())
				{
					theResult = ValueMath.Divide(theResult, ProxyB.ConversionFactor);
				}
				return theResult;
			}
		}

		public QuantFactor(IsotopeRatio aRatio)
		{
			// Mass1 becomes the numerator side A, and Mass2 the denominator side B.
			ProxyA = new ProxyMass(aRatio.Mass1);
			ProxyB = new ProxyMass(aRatio.Mass2);
		}

		public QuantFactor Clone()
		{
			QuantFactor theClone = new QuantFactor();
			if (ProxyA != null)
			{
				theClone.ProxyA = ProxyA.Clone();
			}
			if (ProxyB != null)
			{
				theClone.ProxyB = ProxyB.Clone();
			}
			return theClone;
		}

		/// <summary>
		/// After Flip both ratios swap their masses. With both sides substituting, ConversionFactor
		/// becomes A and B's quotient the other way round, so 0.5 becomes 2.0.
		/// </summary>
		public void Flip()
		{
			// Switch proxy As and Bs, essentially switching numerator to be denominator.
			ProxyMass TempP = ProxyB;
			ProxyB = this.ProxyA;
			ProxyA = TempP;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Only sides that substitute are printed, and an inactive side adds nothing.
			if (ProxyA != null && ProxyA.AnySubstitution())
			{
				sb.Append(ProxyA.ToString());
			}
			if (ProxyB != null && ProxyB.AnySubstitution())
			{
				sb.Append(ProxyB.ToString());
			}
			return sb.ToString();
		}

		public bool IsEnabled()
		{
			return IsEnabledA() | IsEnabledB();
		}

		public bool IsEnabledA()
		{
			if (ProxyA == null) { return false; }
			if (!ProxyA.AnySubstitution()) { return false; }
			return true;
		}

		public bool IsEnabledB()
		{
			if (ProxyB == null) { return false; }
			if (!ProxyB.AnySubstitution()) { return false; }
			return true;
		}

		public bool UpdateFactors(
			QuantSetup TheQS,
			SRM.SRM SRM,
			out string ErrorMessage
			)
		{
			ErrorMessage = "";

			// When nothing is enabled this counts as success, whatever SRM and TheQS hold.
			if (!IsEnabled())
			{
				return true;
			}

			bool TrapperA = true;
			bool TrapperB = true;

			if (IsEnabledA())
			{
				// Update A
				if (!ProxyA.UpdateFactor(SRM))
				{
					if (!ProxyA.SetToDefaultFactor(TheQS))
					{
						TrapperA = false;
					}
				}
			}

			// B is tried even when A failed, so one call updates as much as it can.
			if (IsEnabledB())
			{
				// Update B
				if (!ProxyB.UpdateFactor(SRM))
				{
					if (!ProxyB.SetToDefaultFactor(TheQS))
					{
						TrapperB = false;
					}
				}
			}

			// This function was changed... it used to fail across the board
			// if it could not update anything. Possibly, not all consumers
			// will want that behavior. So it doesn't.
			if (TrapperA && TrapperB)
			{
				return true;
			}

			string SRMName = "";
			if (SRM != null)
			{
				SRMName = " \"" + SRM.UniqueName + "\"";
			}
			if (!TrapperA)
			{
				ErrorMessage = "Unable to update conversion factor for \"" + this.ProxyA.ToPrettyString() + "\" because neither the SRM" + SRMName + ", or the QS \"" + TheQS.UniqueName + "\", contain the required ratio.";
			}
			if (!TrapperB)
			{
				ErrorMessage = "Unable to update conversion factor for \"" + this.ProxyB.ToPrettyString() + "\" because neither the SRM" + SRMName + ", or the QS \"" + TheQS.UniqueName + "\", contain the required ratio.";
			}
			return false;
		}

		#region === Object overrides.
		public static bool operator ==(QuantFactor a, QuantFactor b)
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
		public static bool operator !=(QuantFactor a, QuantFactor b)
		{
			return !(a == b);
		}
		public override bool Equals(object obj)
		{

			if (obj == null)
			{
				return false;
			}
			QuantFactor aQF = obj as QuantFactor;
			if ((object)aQF == null)
			{
				return false;
			}
			return StandardEquals(aQF);
		}
		public bool Equals(QuantFactor aQF)
		{
			if ((object)aQF == null)
			{
				return false;
			}
			return StandardEquals(aQF);
		}
		public override int GetHashCode()
		{
			int hash = 17;
			unchecked
			{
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
		private bool StandardEquals(QuantFactor OtherQF)
		{
			if ((object)OtherQF == null)
			{
				return false;
			}

			if (this.ProxyA != null || OtherQF.ProxyA != null)
			{
				// One is not null.
				if (this.ProxyA == null && OtherQF.ProxyA != null)
				{
					return false;
				}
				if (this.ProxyA != null && OtherQF.ProxyA == null)
				{
					return false;
				}

				// N has neither.
				if (!this.ProxyA.Equals(OtherQF.ProxyA)) { return false; }
			}
			if (this.ProxyB != null || OtherQF.ProxyB != null)
			{
				// One is not null.
				if (this.ProxyB == null && OtherQF.ProxyB != null)
				{
					return false;
				}
				if (this.ProxyB != null && OtherQF.ProxyB == null)
				{
					return false;
				}

				// N has neither.
				if (!this.ProxyB.Equals(OtherQF.ProxyB)) { return false; }
			}

			return true;
		}
		#endregion
		/// <summary>
		/// Necessary for List.IndexOf and other list functions that rely on Equals.
		/// </summary>
		public class EqualityComparer : IEqualityComparer<QuantFactor>
		{
			public bool Equals(QuantFactor x, QuantFactor y)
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

			public int GetHashCode(QuantFactor x)
			{
				return x.GetHashCode();
			}
		}

		public LADRlib.Misc.ValidationResult Validate(
			Profile WorkingProfile,
			Project WorkingProject,
			out string HelpfulMessage
			)
		{

			// This is probably a silly way of checking, but whatever.
			List<string> HelpfulMessages = new List<string>();
			ValidationResult WorstResult = ValidationResult.OK;


			// Disabled sides are not checked, so a missing source mass passes as long as that side
			// makes no substitution.
			if (this.IsEnabled())
			{
				if ((this.IsEnabledA()))
				{
					if (!WorkingProject.ProjectData.ListOfMasses.Contains(this.ProxyA.SourceMass))
					{
						// Error is the only level raised here. With no missing mass the result
						// stays OK.
						LADRlib.Misc.ValidationResult TrapperA = ValidationResult.Error;
						HelpfulMessages.Add("Proxy mass not present in Project: " + this.ProxyA.ToString());
						if (TrapperA > WorstResult) { WorstResult = TrapperA; }
					}
				}
				if (this.IsEnabledB())
				{
					if (!WorkingProject.ProjectData.ListOfMasses.Contains(this.ProxyB.SourceMass))
					{
						LADRlib.Misc.ValidationResult TrapperB = ValidationResult.Error;
						HelpfulMessages.Add("Proxy mass not present in Project: " + this.ProxyB.ToString());

						if (TrapperB > WorstResult) { WorstResult = TrapperB; }
					}
				}
			}

			// Messages are joined one per line. With no problems this is an empty string.
			HelpfulMessage = string.Join(Environment.NewLine, HelpfulMessages);
			return WorstResult;
		}

	}

}
