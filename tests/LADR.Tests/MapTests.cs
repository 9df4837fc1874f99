using System;
using System.IO;
using System.Linq;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Imaging;
using LADRlib.LogBook;
using LADRlib.MathLib;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// Maps made from the log book samples marked as maps, and the readings placed on them.
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// One Ca43 reading every 0.5 s for 60 s; two scan lines of the map "Zircon" (0-20 s and
        /// 20-40 s, analysed over 2-12 s and 22-32 s) and a spot 40-60 s; 10 µm beam at 20 µm/s.
        /// </summary>
        private static Project MakeProject()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Project Pr = ProjectManager.New(ProfileManager.New());
            Isotope Ca43 = new Isotope(ElementSymbol.Ca, 43);
            Pr.ProjectData.LoadingData = true;
            for (int k = 0; k < 120; k++)
            {
                DataPoint Point = new DataPoint(0.25 + 0.5 * k, 1000);
                Point.DwellTime = 0.1;
                Point.ProjectSweepNumber = k + 1;
                Pr.ProjectData.Add(Ca43, Point);
            }
            Pr.ProjectData.LoadingData = false;
            for (int i = 0; i < 3; i++)
            {
                LogBookEntry Entry = new LogBookEntry();
                Entry.LogBookEntryType.SetType(i < 2 ? SampleType.Map : SampleType.Unknown);
                Entry.SampleEntryName = i < 2 ? "Zircon" : "Spot";
                Entry.SampleSpan = new TimePeriod(20 * i, 20 * i + 20);
                Entry.LaserParameters.SpotSize = 10;
                Entry.LaserParameters.ScanRate = 20;
                Pr.LogBookLedger.Log.Add(Entry);
                Pr.LogBookLedger.ClearCaches();
                Assert.True(Pr.ANLYS_CreateNewAnalysisLogEntry(new TimePeriod(20 * i + 2, 20 * i + 12), out AnalysisLogEntry Analysis, true));
            }
            return Pr;
        }

        [Fact]
        public void ReadingsOfTheMapsAnalysesArePlacedOnTheirScanLines()
        {
            Project Pr = MakeProject();
            Pr.CreateMapsFromSamples();

            LAImage Map = Assert.Single(Pr.Images.ImageList);
            Assert.Equal("Zircon", Map.Name);
            // Two lines 10 s long at 20 µm/s, one beam (10 µm) apart.
            Assert.Equal(2, Map.ImageGeometry.NumScanLines);
            Assert.Equal(210, Map.ImageGeometry.Width, 6);
            Assert.Equal(20, Map.ImageGeometry.Height, 6);

            Assert.True(Pr.UpdateDatapointGeometry(out string Message), Message);
            DataList Ca = Pr.ProjectData.Masses[0];
            // The first reading of each line, 0.25 s in: 5 µm to the beam centre plus 5 µm.
            DataPointExtras_Mapping First = Ca.GetDataPoint(2.25, DataPointSearch.ClosestNext).Extras.Mapping;
            DataPointExtras_Mapping Second = Ca.GetDataPoint(22.25, DataPointSearch.ClosestNext).Extras.Mapping;
            Assert.Equal(new[] { 10.0, 5.0 }, new[] { First.X, First.Y });
            Assert.Equal(new[] { 10.0, 15.0 }, new[] { Second.X, Second.Y });
            Assert.Null(Ca.GetDataPoint(15.25, DataPointSearch.ClosestNext).Extras);
            Assert.Null(Ca.GetDataPoint(42.25, DataPointSearch.ClosestNext).Extras);

            // The summed data keeps the places, for previews of all masses together.
            Pr.CheckAndGenerateSumData();
            Assert.Equal(15.0, Pr.SumData.GetDataPoint(22.25, DataPointSearch.ClosestNext).Extras.Mapping.Y);
        }

        [Fact]
        public void GeometryThatCannotPlaceReadingsIsRefused()
        {
            Project Pr = MakeProject();
            Pr.CreateSingleMap();
            int Placed = Pr.ProjectData.Masses[0].MassData.Count(P => P.Extras != null);
            Pr.Images.ImageList[0].ImageGeometry.ScanSpeed = 0;
            Assert.False(Pr.UpdateDatapointGeometry(out string Message));
            Assert.Contains("scan speed", Message);
            // The readings keep the places the new map gave them.
            Assert.Equal(Placed, Pr.ProjectData.Masses[0].MassData.Count(P => P.Extras != null));
        }
    }
}
