/*
 * Holds the project given at construction for use in analysis calculations on an AnalysisLogEntry.
 */
using MathNet.Numerics.LinearAlgebra;

using LADRlib.MathLib; 
using LADRlib.Chem;
using LADRlib.SRM;

namespace LADRlib.Analysis
{
    /// <summary>
    /// This object caches variable commonly used in analysis calculations
    /// </summary>
    internal class PreCalcStruct
    {
        #region Variables
        /// <summary>
        /// Set only by the constructor, and stays null if a null project is passed.
        /// </summary>
        private Project WorkingProject = null;
        #endregion

        #region Constructor
        public PreCalcStruct(Project _WorkingProject)
        {
            this.WorkingProject = _WorkingProject;
        }

        #endregion

        #region Methods
        public void PreFill(AnalysisLogEntry ALE)
        {
        }
        #endregion
    }
}
