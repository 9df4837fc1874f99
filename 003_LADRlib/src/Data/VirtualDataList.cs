/*
 * Pairs a virtual isotope with a source isotope and a scaling factor, written to XML under short
 * element names; the ShouldSerialize methods leave out null isotopes and a factor of 1.
 */
using System;

namespace LADRlib.Data
{
	[Serializable]
	public class VirtualDataList
	{
		[System.Xml.Serialization.XmlElement(ElementName = "VM")]
		public Chem.Isotope VirtualMass;

		[System.Xml.Serialization.XmlElement(ElementName = "SM")]
		public Chem.Isotope SourceMass;

		public bool ShouldSerializeVirtualMass()
		{
			return (VirtualMass != null);
		}

		public bool ShouldSerializeSourceMass()
		{
			return (SourceMass != null);
		}

		[System.Xml.Serialization.XmlElement(ElementName = "F")]
		public double Factor = 1;

		/// <summary>
		/// Factor starts at 1, so an omitted element reads back as 1.
		/// </summary>
		public bool ShouldSerializeFactor()
		{
			return (Factor != 1);
		}

		//NOTE: Null input are serious errors
		public VirtualDataList(Chem.Isotope _VirtualMass, Chem.Isotope _SourceMass, double _Factor)
		{
			VirtualMass = _VirtualMass.Clone();
			SourceMass = _SourceMass.Clone();
			Factor = _Factor;
		}

		public VirtualDataList()
		{
			//Nothing at present
		}

		public VirtualDataList Clone()
		{
			// Goes through the constructor, which calls Clone on both isotopes, so both must be
			// non-null here.
			return new VirtualDataList(VirtualMass, SourceMass, Factor);
		}
	}
}
