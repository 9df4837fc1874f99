using LADRlib.LogBook;
using Xunit;

namespace LADR.Tests
{
    /// <summary>Matching of laser settings under a mask, as calibrations and log book lookups use it.</summary>
    public class LaserParamsTests
    {
        [Fact]
        public void MaskDecidesWhichSettingsMustMatch()
        {
            LaserParams A = new LaserParams { SpotSize = 50, RepRate = 10, Fluence = 3.5, TypeOfAblation = LaserAblationType.Spot };
            LaserParams B = A.Clone();
            B.RepRate = 20;
            LaserParamsMask SpotOnly = new LaserParamsMask(LaserParamsMaskMatching.SpotSizeOnly);

            Assert.True(A.CompareTo(B, SpotOnly));
            Assert.False(A.CompareTo(B, new LaserParamsMask(LaserParamsMaskMatching.All)));
            Assert.True(A.CompareTo(B, new LaserParamsMask(LaserParamsMaskMatching.None)));
            Assert.False(A.Equals(B));

            // Clearing what the mask leaves out keeps only the spot size, so the two become equal.
            A.Clear(SpotOnly);
            B.Clear(SpotOnly);
            Assert.True(A.Equals(B));
            Assert.Equal(A.GetHashCode(), B.GetHashCode());
            Assert.False(A.Equals(new LaserParams()));
            Assert.Equal("50 µm", A.ToCompactString());
            Assert.Equal("", new LaserParams().ToCompactString());

            // Unparsed (NaN) settings match each other.
            Assert.True(new LaserParams { SpotSize = double.NaN }.Equals(new LaserParams { SpotSize = double.NaN }));
        }
    }
}
