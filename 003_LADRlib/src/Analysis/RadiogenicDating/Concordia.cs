/*
 * Models a concordia curve by pairing two isotope ratios, one per plot axis, with the decay
 * reaction that produces each. An age in Ma becomes an (x, y) point by evaluating both reactions
 * at that age, and each axis ratio can be turned back into an age on its own. Every method passes
 * Mass1 of its ratio to the reaction as the daughter and Mass2 as the parent.
 */
using LADRlib.Chem;
using System.Drawing;

namespace LADRlib.Analysis.RadiogenicDating
{
    public class Concordia
    {
        public string Name;
        public IsotopeRatio XaxisRatio;
        public IsotopeRatio YaxisRatio;
        public RadiogenicDecayReaction XaxisDecayReaction;
        public RadiogenicDecayReaction YaxisDecayReaction;

        /// <summary>
        /// Name is not set here and stays null until a caller assigns it.
        /// </summary>
        public Concordia(IsotopeRatio _XaxisRatio, RadiogenicDecayReaction _Xaxis, IsotopeRatio _YaxisRatio, RadiogenicDecayReaction _Yaxis)
        {
            XaxisRatio = _XaxisRatio;
            YaxisRatio = _YaxisRatio;
            XaxisDecayReaction = _Xaxis;
            YaxisDecayReaction = _Yaxis;
            return;
        }

        /// <summary>
        /// AgeInMa: 621 means 621 million years.
        /// </summary>
        /// <param name="AgeInMa"></param>
        /// <returns></returns>
        public PointF ComputePoint(double AgeInMa)
        {
            // Both ratios are computed as doubles and narrowed to float to fit PointF.
            return new PointF((float)ComputeRatioX(AgeInMa), (float)ComputeRatioY(AgeInMa));
        }

        public double ComputeRatioX(double AgeInMa)
        {
            return XaxisDecayReaction.ComputeRatioParentDaughter(XaxisRatio.Mass1, XaxisRatio.Mass2, AgeInMa);
        }

        public double ComputeRatioY(double AgeInMa)
        {
            return YaxisDecayReaction.ComputeRatioParentDaughter(YaxisRatio.Mass1, YaxisRatio.Mass2, AgeInMa);
        }

        public double ComputeAgeX(double RatioX)
        {
            return XaxisDecayReaction.ComputeAgeParentDaughter(XaxisRatio.Mass1, XaxisRatio.Mass2, RatioX);
        }

        public double ComputeAgeY(double RatioY)
        {
            return YaxisDecayReaction.ComputeAgeParentDaughter(YaxisRatio.Mass1, YaxisRatio.Mass2, RatioY);
        }

    }
}
