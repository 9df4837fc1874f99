using System.Linq;

namespace LADRlib.Processing.Spikes
{
    /// <summary>
    /// Enumerator of known spike debugging strings.
    /// </summary>
    public enum SpikeDebugProgress
    {
        /// <summary>
        /// Members follow the order of checks a spike passes through, starting at Init.
        /// </summary>
        Init,
        /// <summary>
        /// Names encode comparisons: gt is greater than, lt is less than, x is times.
        /// </summary>
        CurrentSpike_gt_SpikeFactor,
        Current_Spike_lt_SpikeFactor_x_Threshold,
        /// <summary>
        /// FAIL members record which noise check rejected the candidate.
        /// </summary>
        FAIL_NoiseLeft,
        FAIL_NoiseRight,
        FAIL_NoiseLeft_NoiseCheck,
        FAIL_NoiseRight_NoiseCheck,
        /// <summary>
        /// Only ValidSpike marks a spike that passed every check.
        /// </summary>
        ValidSpike,
        /// <summary>
        /// Implicit values mean inserting a stage shifts every later number.
        /// </summary>
        TooManyInvalidSpikes
    }

    /// <summary>
    /// Enumerator for spike settings enabling to use for safety, disabling entirely, or manual to stop auto enabling/disabling
    /// </summary>
    public enum ProcessingEnabledMode
    {
        /// <summary>
        /// Spike detection is turned off for the selected data masses, no processing will occur
        /// </summary>
        Disabled,

        /// <summary>
        /// Automatic detection enabling is overridden using a machine learning algorithm. 
        /// normally when determining if we can use spike detection on an individual
        /// sweep/counter block, we use some machine learning methods to determine if it
        /// should be used. This test will override that and apply spike detection
        /// </summary>
        Manual,

        /// <summary>
        /// Automatic detection enabling is permitted and selected by default. A ML algorithm
        /// determines if the spike detection algorithm should be applied to the selected
        /// masses on a per sweep basis
        /// </summary>
        AutoWithUndo,

        /// <summary>
        /// Similiar to manual mode, except that these settings will be saved in the project. 
        /// This can be useful to save last-known very good settings in cases where the ML algorithm does not work
        /// and causes poor data files.
        /// </summary>
        AutoForced
    }

    /// <summary>
    /// Enumeration of spike detection levels, only applicable to version 1 of the spike catch algorithm (basic).
    /// </summary>
    public enum SpikeRemovalLevel
    {
        /// <summary>
        /// This level creates a detection level for spike (and dips) with large deviations from its local environment only.
        /// Noise that is a relative large amplitude compared to the rest of the signal is kept.
        /// Should be the first choice for a shot noise dominated signal strength
        /// (choose highest level possible without detection errors)
        /// </summary>
        Level1_InstrumentSpikesOnly,

        /// <summary>
        /// This level creates a spike detection level for deviations from its local environment.
        /// Noise that is a relative large amplitude compared to the rest of the signal is removed.
        /// Should only be used when no further improvement can be achieved by Level 1
        /// (choose highest level possible without detection errors)
        /// </summary>
        Level2_ImproveNoisySignal_ValidSpikesOnly,

        /// <summary>
        /// This level creates a detection level far below the actual signal and removes all noise.
        /// Should only be used when Level 2 does not suffice
        /// (choose lowest level possible with sufficient removal of actual spikes)
        /// </summary>
        Level3_ImproveNoisySignal_AllSpikes
    }

    /// <summary>
    /// Enumerator for spike detection methods for known alg versions
    /// </summary>
    public enum SpikeDetectionMethod
    {
        /// <summary>
        /// Each member pairs with a SpikeRemovalLevel of the same position.
        /// </summary>
        Version1_Level1,
        Version1_Level2,
        Version1_Level3
    }

}
