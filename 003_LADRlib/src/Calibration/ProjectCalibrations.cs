/*
 * Holds the private lock object taken by the partial class's list-changing methods before they
 * edit the calibration list.
 */
using System.Xml.Serialization;

using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.RuleSet;

namespace LADRlib.Calibration
{
	public partial class ProjectCalibrations
	{
		private readonly object ListLockingObject = new object();

		public ProjectCalibrations()
		{}
	}
}
