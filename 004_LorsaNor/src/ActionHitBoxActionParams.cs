using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Plotting;
using System;

namespace LorsaNor
{
    /// <summary>
    /// Parameters object for passing to things like menu items.
    /// </summary>
    public class ActionHitBoxActionParams
    {
        /// <summary>
        /// Starts null, so a handler must check it before invoking; a params object built without
        /// an action has nothing to run.
        /// </summary>
        public Action GenericAction = null;

        public ActionHitBoxActionParams()
        {
        }
    }

    /// <summary>
    /// Associative object for a "highlight time period" delete action.
    /// </summary>
    public class ActionHitBoxHighLightTimePeriodDelete : ActionHitBoxActionParams
    {
        public TimePeriod TheTimePeriod = null;

        public ActionHitBoxHighLightTimePeriodDelete()
        {
        }
    }

    /// <summary>
    /// Associative object for a "highlight time period" zoom-to action.
    /// </summary>
    public class ActionHitBoxHighLightTimePeriodZoomTo : ActionHitBoxActionParams
    {
        public TimePeriod TheTimePeriod = null;
        public ActionHitBoxHighLightTimePeriodZoomTo()
        {
        }
    }

    /// <summary>
    /// Associative object for background profile mass highlighting.  Need each of these to contain a reference to the object that governs
    /// the underlying profile + one to remove the highlight + one to plot it back up the way it was.
    /// </summary>
    public class ActionHitBoxBackgroundMassHiLight : ActionHitBoxActionParams
    {
        /// <summary>
        /// Stays null until the caller sets it; none of these constructors fill any field, so the
        /// object is only complete once every field is assigned.
        /// </summary>
        public Isotope HiLightMass = null;
        public PlotTrace RelatedTrace = null;
        /// <summary>
        /// Holds the trace's look from before highlighting, so removing the highlight can plot the
        /// trace back up the way it was.
        /// </summary>
        public PlotProperties OriginalAppearance = null;
        public ActionHitBoxBackgroundMassHiLight()
        {
        }
    }

    /// <summary>
    /// Associative object for merging two background objects.
    /// </summary>
    public class ActionHitBoxMergeBackgroundParams : ActionHitBoxActionParams
    {
        /// <summary>
        /// Both backgrounds must be set before a merge; each defaults to null.
        /// </summary>
        public LADRlib.Background.BackgroundObject MergeBG1 = null;
        public LADRlib.Background.BackgroundObject MergeBG2 = null;
        public ActionHitBoxMergeBackgroundParams()
        {
        }
    }
}
