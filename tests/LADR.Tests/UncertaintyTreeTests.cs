using System.Collections.Generic;
using System.Drawing;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.SRM;
using LorsaNor;
using LorsaNor.Controls;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The uncertainty tree of the calculation explorer, built from a combined uncertainty as the
    /// quantification makes it.
    /// </summary>
    public class UncertaintyTreeTests
    {
        private static Error Term(double Percent, string Description)
        {
            return new Error(Percent, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, Description);
        }

        [Fact]
        public void UncertaintyLevelsAreSquaresInTheirLevelsColours()
        {
            Error U1 = ErrorMath.Combine(new List<Error> { Term(2, "Counting") }, "Signal Precision (Sample)");
            Error U2 = ErrorMath.Combine(new List<Error> { U1, Term(1, "Signal Precision (Calibration Standard: STD1)") }, "Quantification Precision");
            Error U3a = ErrorMath.Combine(new List<Error> { U2, Term(1, "Calibration curve missfit") }, "Within-Run Analytical Precision");
            Error U3b = ErrorMath.Combine(new List<Error> { U3a, Term(1, "Yield micro-heterogeneity") }, "Full Within-Lab Analytical Precision");
            Error U3c = ErrorMath.Combine(new List<Error> { U3b, Term(1, "Secondary standard") }, "Full Within-Lab Analytical Precision With Secondary Standard Correction");

            TreeViewNode Root = CustomTreeViewHelper.BuildTree(U3c);
            Assert.NotNull(Root);
            // U3c also starts with U3b's description; it takes its own colour.
            Assert.Equal(TreeViewNodeShape.Square, Root.Shape);
            Assert.Equal(LookAndFeel.StrawGold, Root.BackColour);
            TreeViewNode N3a = Root.Children[0].Children[0];
            Assert.Equal(LookAndFeel.HotPink, N3a.BackColour);
            TreeViewNode N1 = N3a.Children[0].Children[0];
            Assert.Equal(LookAndFeel.Green, N1.BackColour);
            Assert.Equal(TreeViewNodeShape.Circle, N3a.Children[1].Shape);
        }

        /// <summary>
        /// Gas blank reading counts as a step curve, 20 from 0 s and 50 from 10 s: a scaled copy
        /// leaves the original's steps alone.
        /// </summary>
        [Fact]
        public void AScaledCopyOfAStepCurveLeavesTheOriginal()
        {
            Equation Counts = new Equation(new DiscontinuousEquation(new[] { 0.0, 10.0 }, new[] { new Equation(20), new Equation(50) }));
            Equation Copy = Counts.Clone();
            Copy.ScaleInPlace(2);
            Assert.Equal(100, Copy.Compute(15));
            Assert.Equal(50, Counts.Compute(15));
        }

        /// <summary>
        /// A reference material's ppm cell given text that is no number keeps its value.
        /// </summary>
        [Fact]
        public void TextThatIsNoNumberLeavesTheValueAndItsUncertainty()
        {
            Composition Zr = new Composition(ElementSymbol.Zr, 1000, 10);
            Assert.False(new Value().Parse("n/a"));
            Zr.AspectPPM = "n/a";
            Assert.Equal(1000, Zr.PPM.Number, 6);
            Assert.Equal(10, Zr.PPM.Error.PositiveError, 6);
        }
    }
}
