using System;
using System.IO;
using System.Linq;
using LADRlib.Chem;
using Xunit;

namespace LADR.Tests
{
    /// <summary>Element and isotope look-up once PeriodicTable has loaded datafiles/*.csv.</summary>
    public class PeriodicTableTests
    {
        public PeriodicTableTests()
        {
            // The tables are read from paths relative to the current folder, as beside LADR.exe.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void ElementsAndIsotopesAreLoaded()
        {
            Assert.Equal(118, PeriodicTable.Elements.Count);

            ElementData Si = PeriodicTable.GetElementDataBySymbol(ElementSymbol.Si);
            Assert.Equal("Silicon", Si.Name);
            Assert.Equal(28.0855m, Si.ExactA);
            Assert.Equal(4, Si.DefaultValence);
            Assert.Equal(new[] { 28, 29, 30 }, Si.Isotopes.Select(i => i.A).ToArray());
            Assert.Equal(92.2297, Si.Isotopes[0].NaturalAbundancePercent);

            ElementData U = PeriodicTable.GetElementDataByZ(92);
            Assert.Equal(238.0507826m, U.Isotopes.Single(i => i.A == 238).ExactA);
            Assert.Equal(100.0, U.Isotopes.Sum(i => i.NaturalAbundancePercent), 3);

            // Mass 40 is shared by Ar, K and Ca; mass 45 belongs to Sc alone.
            Assert.Equal(3, PeriodicTable.GetAllIsotopesToNearestA(40).Count);
            Assert.Equal(ElementSymbol.Sc, PeriodicTable.GetAllIsotopesToNearestA(45).Single().Symbol);
            Assert.Equal("SiO₂", PeriodicTable.GetOxideString(ElementSymbol.Si));
        }
    }
}
