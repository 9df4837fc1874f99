/*
 * Plain settings holder for a flat-signal search: five public fields with no validation, each
 * starting at its type's zero or false.
 */
namespace LADRlib.Processing.FlatSignal
{
    public class FindFlatsSettings
    {
        public bool IsIS;

        public double MinTimeperiodDuration;

        public int MinTimeperiodDataPoints;

        public double PermittedNoiseMultiplier;

        public double CombinationSEMThreshold;

        /// <summary>
        /// Copies all five value-type fields into a new instance, so changing the copy leaves this
        /// one untouched.
        /// </summary>
        public FindFlatsSettings Clone()
        {
            return new FindFlatsSettings()
            {
                IsIS = this.IsIS,
                MinTimeperiodDuration = this.MinTimeperiodDuration,
                MinTimeperiodDataPoints = this.MinTimeperiodDataPoints,
                PermittedNoiseMultiplier = this.PermittedNoiseMultiplier,
                CombinationSEMThreshold = this.CombinationSEMThreshold
            };
        }

    }
}
