using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections.Concurrent;

namespace LADRlib.Misc
{
    public static class ColourMapHelper
    {
        #region ColourMapGenerationFromColours

        // ************************************************
        // ************* Utility stuff for pre-canned colour maps
        // ************************************************

        public static ColourMap ColourToColour(Colour Colour1, Colour Colour2)
        {
            ColourMap NewMap = new ColourMap();

            NewMap.AddNode(0, Colour1);
            NewMap.AddNode(1, Colour2);

            return NewMap;
        }

        public static ColourMap WhiteToColour(Colour TheColour)
        {
            return ColourToColour(new Colour(0xff, 0xff, 0xff), new Colour(0xff, TheColour.R, TheColour.G, TheColour.B));
        }

        public static ColourMap BlackToColour(Colour TheColour)
        {
            return ColourToColour(new Colour(0x0, 0x0, 0x0), new Colour(0xff, TheColour.R, TheColour.G, TheColour.B));
        }

        public static ColourMap TransparentToColour(Colour TheColour)
        {
            return ColourToColour(new Colour(0, TheColour.R, TheColour.G, TheColour.B), new Colour(0xff, TheColour.R, TheColour.G, TheColour.B));
        }

        public static ColourMap Greyscale()
        {
            return ColourToColour(new Colour(0x0, 0x0, 0x0), new Colour(0xff, 0xff, 0xff));
        }

        public static ColourMap Rainbow()
        {
            ColourMap NewMap = new ColourMap();

            int N = 25;

            // The hue runs from byte 0 to 255 at full saturation and lightness 128 (about 0.5).
            // Progress i/25 stops at 23/25, so the final span up to 1 is wider than the rest.
            NewMap.AddNode(0, ColourHelper.HSL2RGB(new ColourHSL(0xff, 0, 0xff, 128)));

            for (int i = 1; i < (N - 1); i++)
            {
                double Progress = (double)i / (double)N;
                // The cast truncates, for example progress 0.04 gives 10.2, which becomes 10.
                byte Hue = (byte)(Progress * 255.0f);

                Colour NodeColour = ColourHelper.HSL2RGB(new ColourHSL(0xff, Hue, 0xff, 128));
                NewMap.AddNode(Progress, NodeColour);
            }

            NewMap.AddNode(1, ColourHelper.HSL2RGB(new ColourHSL(0xff, 0xff, 0xff, 128)));

            return NewMap;
        }

        // Black, red, orange, yellow, white
        public static ColourMap Hot()
        {
            ColourMap NewMap = new ColourMap();

            NewMap.AddNode(0, new Colour(0, 0, 0));
            NewMap.AddNode(0.25, new Colour(0xff, 0, 0));
            NewMap.AddNode(0.75, new Colour(0xff, 0xff, 0));
            NewMap.AddNode(1.0, new Colour(0xff, 0xff, 0xff));

            return NewMap;
        }

        #endregion
        #region IO stuff

        public static bool SaveColourMapToXMLFile(string Filename, ColourMap MapToSave, out string ErrorMessage)
        {
            try
            {
                // FromTypes is used instead of the XmlSerializer constructor. Either way only the
                // public fields are written, so ColourHSL's XmlIgnore views and the map's N,
                // FirstNode and LastNode are not saved.
                XmlSerializer IXmlSerialiseable = XmlSerializer.FromTypes(new Type[] { typeof(ColourMap) })[0];

                // FileMode.Create overwrites an existing file. Any exception, including I/O
                // errors, is returned as a message rather than thrown.
                using (var FileOut = new FileStream(Filename, FileMode.Create))
                {
                    IXmlSerialiseable.Serialize(FileOut, MapToSave);
                }

                IXmlSerialiseable = null;

                ErrorMessage = "";

                return true;
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
        }

        public static bool LoadColourMapFromXMLFile(string Filename, out ColourMap MapToLoad, out string ErrorMessage)
        {
            try
            {
                using (var FileStream = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer IXmlSerialiseable = XmlSerializer.FromTypes(new Type[] { typeof(ColourMap) })[0];
                    // Deserialised nodes are put in place directly. AddNode and Sort do not run,
                    // so the file's order and any duplicate locations are kept as they are.
                    MapToLoad = (ColourMap)IXmlSerialiseable.Deserialize(FileStream);
                    IXmlSerialiseable = null;
                }

                ErrorMessage = "";
                return true;
            }
            catch (Exception E)
            {
                // On failure the out value is still a usable greyscale map, so callers that ignore
                // the false result still draw something.
                MapToLoad = Greyscale();
                ErrorMessage = E.Message;
                return false;
            }
        }

        // These ones are used to manage 'system' colourmaps - those stored on disk somewhere in the program directory

        #endregion
        #region 'System' ColourMap IO

        public static string GetSystemColourMapDirectory()
        {
            // This is a relative path, so it resolves against the process's current directory.
            return Path.Combine("datafiles", "colourmaps");
        }

        // 'LoadedSystemMaps' and the following functions track a set of colourmaps stored in the program directory. 
        // Since discovery of colourmaps likely involves some conversion between PNG format (on disk) to a 'ColourMap' (in memory)
        
        // In a simple filesystem process we'd have to do one of three things
        // 1) Enumerate ALL colourmaps and do a full in-memory conversion every time (process blocking, slow)
        // 2) Enumerate colourmaps on demand every time, doing in-memory conversion (single threaded, still blocking)
        // 3) Enumerate colourmaps, keeping track of last modified dates on files in memory as they are converted. Check last known modified dates?
        // 
        // Option three is what we're doing here. We track all of the colour maps we know about and keep track of date last modified, if the file isn't there anymore, or the
        // date last modified of the files on disk don;t match in memory, we remove those colourmaps and attempt to reload them.

        // The function 'LoadedSystemMaps' is a collection of currently loaded colour maps indexed by their 'colourmap key' (a safe string). Although their lastwritetimeutc is persisted
        // the file they were generated from may not exist anymore - indicating (hopefully) that this colour map ought to be removed. It might also have been loaded before whilst other routines
        // either were using it, if so we need to make sure they are still availible for usage

        // GetKnownSystemColourMaps is the function used by whatever routine might need to present lists of available colour maps. It returns a list of strings, each string being the name used to
        // identify a colour map, this can be used as part of GetSystemColourMapSwatch to return the bitmap representing the colour map in a colourmap dropdown list, and of course to the desired
        // map using GetSystemColourMap (IE what is returned by the dropdown selection).

        private static readonly object LockingObject = new object();
        /// <summary>
        /// Maps are keyed by file name without extension, so files such as a.png and a.PNG in a
        /// case-sensitive setting would share a key.
        /// </summary>
        private static ConcurrentDictionary<string, SystemColourMap> LoadedSystemMaps = new ConcurrentDictionary<string, SystemColourMap>();
        public class SystemColourMap
        {
            public string PathToSourceFile;
            public string ColMapKey { get { return GetColMapKey(PathToSourceFile); } }
            public ColourMap ColMap = null;
            public Bitmap Swatch = null;
            public DateTime LastWriteTimeUtc = DateTime.UtcNow;

            public bool StillExists()
            {
                if (string.IsNullOrEmpty(PathToSourceFile)) return false;
                if (!File.Exists(PathToSourceFile)) return false;

                return true;
            }

            public bool HasChanged()
            {
                if (string.IsNullOrEmpty(PathToSourceFile)) return false;
                if (!StillExists()) return true;

                // Any difference in write time triggers a reload, including a timestamp that moves
                // backwards.
                return LastWriteTimeUtc != File.GetLastWriteTimeUtc(PathToSourceFile);
            }

            public bool IsValid()
            {
                if (!StillExists()) return false;
                if (ColMap == null) return false;
                if (!ColMap.IsValid()) return false;
                if (Swatch == null) return false;

                return true;
            }

            public SystemColourMap(string Filename)
            {
                PathToSourceFile = Filename;
            }

            public void LoadMap()
            {
                if (!StillExists())
                {
                    ColMap = null;
                    Swatch = null;
                    return;
                }

                // The swatch and timestamp are only set after the map is read. A failed read still
                // yields the greyscale fallback and a valid entry.
                ColMap = LoadColourMapFromPNG(PathToSourceFile);
                Swatch = Swatches.ColourSwatch(ColMap, 64, 16, "");
                LastWriteTimeUtc = File.GetLastWriteTimeUtc(PathToSourceFile);
            }
        }

        // This function should be called BEFORE anything uses any system colourmaps, it updates the 'LoadedSystemMaps' to the current state of the filesystem.
        public static void UpdateSystemMaps()
        {
            // The same lock is taken again inside GetKnownSystemColourMaps. This works because
            // Monitor locks are re-entrant on the same thread.
            lock (LockingObject)
            {

                // Check the currently loaded colour maps still exist
                foreach (string Key in GetKnownSystemColourMaps())
                {
                    // Remove colourmaps that no longer exist or have malformed colour maps
                    if ((!LoadedSystemMaps[Key].StillExists()) | (!LoadedSystemMaps[Key].IsValid()))
                    {
                        SystemColourMap NotImportant;
                        LoadedSystemMaps.TryRemove(Key, out NotImportant);
                    }
                }

                List<string> ColMapFiles = GetSystemColourMapFiles();

                // Enumerate all files that are colour maps and convert them - if they are not currently in memory or if their last modified date doesn't match ours
                // Extract colourmap keys as we go - using that as an index to 'LoadedSystemMaps'
                Util.TaskControl.StartTrackingProgress(ColMapFiles.Count);
                // Each file is handled on its own task. Files with different names have distinct
                // keys, so TryAdd collisions only come from keys shared as described above. In
                // that case the first one added wins.
                Util.Parallel.ParallelFor(0, ColMapFiles.Count, (i) =>
                {
                    if (Util.TaskControl.Abort) return;
                    Util.TaskControl.IncrementProgress();

                    string ColMapKey = GetColMapKey(ColMapFiles[i]);

                    // A map already loaded is updated in place, so callers holding the same
                    // SystemColourMap see the reloaded map.
                    if (LoadedSystemMaps.ContainsKey(ColMapKey))
                    {
                        // Check if it's still valid
                        if (LoadedSystemMaps[ColMapKey].HasChanged())
                        {
                            // Reload it
                            LoadedSystemMaps[ColMapKey].LoadMap();
                        }
                        return;
                    }

                    // Otherwise it's not loaded, so create a SystemColourMap object, load the map, and then do a ConcurrentDictionary add operation.
                    SystemColourMap NewMap = new SystemColourMap(ColMapFiles[i]);
                    NewMap.LoadMap();
                    LoadedSystemMaps.TryAdd(ColMapKey, NewMap);
                });
            }
        }

        // These functions should be used after UpdateSystemMaps
        // They return and provide the 'safe' system colourmaps to the rest of our program - 

        public static List<string> GetKnownSystemColourMaps()
        {
            lock (LockingObject)
            {
                List<string> Results = new List<string>();

                foreach (KeyValuePair<string, SystemColourMap> kv in LoadedSystemMaps)
                {
                    Results.Add(kv.Key);
                }

                return Results;
            }
        }

        // Always returns null if unsucessful or likely to crash
        public static Bitmap GetSystemColourMapSwatch(string Name)
        {
            SystemColourMap ColMap;

            // No lock is taken here. IsValid touches the file system, so a file deleted since the
            // last update makes this return null.
            if (LoadedSystemMaps.TryGetValue(Name, out ColMap))
            {
                if (ColMap.IsValid()) return ColMap.Swatch;
            }

            return null;
        }

        // Always returns null if unsucessful or likely to crash
        public static ColourMap GetSystemColourMap(string Name)
        {
            SystemColourMap ColMap;

            if (LoadedSystemMaps.TryGetValue(Name, out ColMap))
            {
                if (ColMap.IsValid()) return ColMap.ColMap;
            }

            return null;
        }

        #endregion
        #region IO internals

        // This function converts a colour map file path into a 'safe' key.
        public static string GetColMapKey(string ColMapFilename)
        {
            return Path.GetFileNameWithoutExtension(ColMapFilename);
        }

        public static List<string> GetSystemColourMapFiles()
        {
            // Throws DirectoryNotFoundException if the data folder is absent. The extension check
            // ignores case.
            string[] Files = Directory.GetFiles(GetSystemColourMapDirectory());
            List<string> Results = new List<string>(Files.Length);

            for (int i=0; i<Files.Length;i++)
            {
                if (Path.GetExtension(Files[i]).ToLowerInvariant() == ".png") Results.Add(Files[i]);
            }

            return Results;
        }

        // This function is used to retrieve the names and swatches for all colour maps in the 'system' colour map directory
        // The returned list can be used to populate dropdown menus in the GUI for selecting and using the colour maps.
        // Always returns a list, but the list can have zero items in it
        public static List<Tuple<string, Bitmap>> GetSystemColourMaps()
        {
            List<Tuple<string, Bitmap>> Results = new List<Tuple<string, Bitmap>>();

            lock (LockingObject)
            {
                foreach(KeyValuePair<string, SystemColourMap> kv in LoadedSystemMaps)
                {
                    // Only entries whose file still exists and whose map passes validation are
                    // listed, so the result can be shorter than GetKnownSystemColourMaps.
                    if (kv.Value.IsValid()) Results.Add(new Tuple<string, Bitmap>(kv.Value.ColMapKey, kv.Value.Swatch));
                }
            }

            return Results;
        }

        // Deserialisation from PNG format files on disk
        public static ColourMap LoadSystemColourMapFromPNG(string Name)
        {
            SystemColourMap ColMap;

            if (LoadedSystemMaps.TryGetValue(Name, out ColMap))
            {
                if (ColMap.IsValid()) return ColMap.ColMap;
            }

            // Use standard PNG loader
            return LoadColourMapFromPNG(Path.Combine(GetSystemColourMapDirectory(), Name + ".png"));
        }

        // Deserialisation from PNG format files on disk
        public static ColourMap LoadColourMapFromPNG(string ColMapImage)
        {
            try
            {

                ColourMap ColMap = new ColourMap();
                Colour[] SampledMap;

                using (Bitmap ColMapBitmap = new Bitmap(ColMapImage))
                {
                    // The bitmap is disposed once it has been sampled, so the file is not left
                    // locked.
                    SampledMap = Util.Bitmaps.ExtractColourMapFromBitmap(ColMapBitmap);
                }

                if (SampledMap == null) throw new Exception("Unable to load colour map image.");

                // The first and last samples become the 0 and 1 anchors. A later sample at the
                // same location only replaces its colour.
                ColMap.AddNode(0, SampledMap[0]);
                ColMap.AddNode(1, SampledMap[SampledMap.Length - 1]);

                Colour LastColour = SampledMap[0];

                for (int i = 1; i < SampledMap.Length; i++)
                {
                    Colour ThisColour = SampledMap[i];

                    // Nodes are added only where the colour changes, so a flat run of pixels costs
                    // one node.
                    if (!ThisColour.Equals(LastColour))
                    {
                        // Dividing by Length, not Length-1, keeps every interior progress below 1.
                        // For example, a change at pixel 50 of 100 gives 0.5.
                        double Progress = (double)i / (double)SampledMap.Length;

                        ColMap.AddNode(Progress, ThisColour);
                    }

                    LastColour = ThisColour;
                }

                ColMap.Sort();

                // A tolerance of 8.0 in Colour.Delta's units decides how many sampled nodes are
                // dropped.
                ColMap.OptimiseAndPickInterpolation(8.0);

                return ColMap;
            }
            catch
            {
                // Any failure, including a missing or unreadable file, yields greyscale rather
                // than throwing.
                return Greyscale();
            }
        }

        #endregion
        #region Runtime colour map functions

        // Given a progress 0-1 return the corresponding colour using whatever mixing method is specified in the Colour map
        public static Colour ColMapMixer(double PaletteProgress, ColourMap ColMap)
        {
            // Unknown enum values are treated as cubic.
            switch (ColMap.Interpolation)
            {
                case ColMapInterpolation.None: return ColMapMixer_NearestNeighbour(PaletteProgress, ColMap);
                case ColMapInterpolation.Linear: return ColMapMixer_Linear(PaletteProgress, ColMap);
                case ColMapInterpolation.Cubic: return ColMapMixer_Cubic(PaletteProgress, ColMap);
                default: return ColMapMixer_Cubic(PaletteProgress, ColMap);
            }
        }

        public static Colour ColMapMixer_NearestNeighbour(double PaletteProgress, ColourMap ColMap)
        {
            // All three mixers return opaque black for an invalid map and clamp progress to the
            // end colours. NaN progress falls through every range test and also gives black.
            if (!ColMap.IsValid()) return new Colour(0, 0, 0);
            if (PaletteProgress <= 0) return ColMap.FirstNode.Colour;
            if (PaletteProgress >= 1) return ColMap.LastNode.Colour;

            for (int i = 0; i < ColMap.N - 1; i++)
            {
                double StartLocation = ColMap.Nodes[i].Location;
                double EndLocation = ColMap.Nodes[i + 1].Location;

                if (PaletteProgress >= StartLocation & PaletteProgress <= EndLocation)
                {
                    double DistToStart = Math.Abs(PaletteProgress - StartLocation);
                    double DistToEnd = Math.Abs(PaletteProgress - EndLocation);

                    // An exact midpoint picks the earlier node.
                    if (DistToStart <= DistToEnd) return ColMap.Nodes[i].Colour;
                    return ColMap.Nodes[i + 1].Colour;
                }
            }

            return new Colour(0, 0, 0);
        }

        public static Colour ColMapMixer_Linear(double PaletteProgress, ColourMap ColMap)
        {
            if (!ColMap.IsValid()) return new Colour(0, 0, 0);
            if (PaletteProgress <= 0) return ColMap.FirstNode.Colour;
            if (PaletteProgress >= 1) return ColMap.LastNode.Colour;

            for (int i = 0; i < ColMap.N - 1; i++)
            {
                double StartLocation = ColMap.Nodes[i].Location;
                double EndLocation = ColMap.Nodes[i + 1].Location;

                if (PaletteProgress >= StartLocation & PaletteProgress <= EndLocation)
                {
                    // Two nodes with the same location only occur when the list was not built with
                    // AddNode. A zero-width span would then divide by zero. The clamp in
                    // ColMapLinearMix turns ±Infinity into an end colour, but NaN passes through
                    // it.
                    return ColMapLinearMix(ColMap.Nodes[i].Colour, ColMap.Nodes[i + 1].Colour, ColMapProgressRemap(PaletteProgress, StartLocation, EndLocation));
                }
            }

            return new Colour(0, 0, 0);
        }

        public static Colour ColMapMixer_Cubic(double PaletteProgress, ColourMap ColMap)
        {
            if (!ColMap.IsValid()) return new Colour(0, 0, 0);
            if (PaletteProgress <= 0) return ColMap.FirstNode.Colour;
            if (PaletteProgress >= 1) return ColMap.LastNode.Colour;

            // Cubic colour maps require at least 5 nodes
            if (ColMap.N < 5)
            {
                return ColMapMixer_Linear(PaletteProgress, ColMap);
            }

            // The splines are rebuilt on every call, which costs O(N) for each sample.
            double[] XData = new double[ColMap.N];
            double[] AData = new double[ColMap.N];

            double[] RData = new double[ColMap.N];
            double[] GData = new double[ColMap.N];
            double[] BData = new double[ColMap.N];

            for (int i = 0; i < ColMap.N; i++)
            {
                XData[i] = ColMap.Nodes[i].Location;

                AData[i] = ColMap.Nodes[i].Colour.Ad;

                RData[i] = ColMap.Nodes[i].Colour.Rd;
                GData[i] = ColMap.Nodes[i].Colour.Gd;
                BData[i] = ColMap.Nodes[i].Colour.Bd;
            }

            // Create the interpolations
            MathNet.Numerics.Interpolation.IInterpolation AChannel = MathNet.Numerics.Interpolate.CubicSplineRobust(XData, AData);

            MathNet.Numerics.Interpolation.IInterpolation RChannel = MathNet.Numerics.Interpolate.CubicSplineRobust(XData, RData);
            MathNet.Numerics.Interpolation.IInterpolation GChannel = MathNet.Numerics.Interpolate.CubicSplineRobust(XData, GData);
            MathNet.Numerics.Interpolation.IInterpolation BChannel = MathNet.Numerics.Interpolate.CubicSplineRobust(XData, BData);

            // Evaluate the interpolation of the colour map

            double doublea = AChannel.Interpolate(PaletteProgress);

            double doubler = RChannel.Interpolate(PaletteProgress);
            double doubleg = GChannel.Interpolate(PaletteProgress);
            double doubleb = BChannel.Interpolate(PaletteProgress);

            // Range limit things to valid byte range

            double da = doublea * 0xff;

            double dr = doubler * 0xff;
            double dg = doubleg * 0xff;
            double db = doubleb * 0xff;

            if (da < 0) da = 0; if (da > 0xff) da = 0xff;

            if (dr < 0) dr = 0; if (dr > 0xff) dr = 0xff;
            if (dg < 0) dg = 0; if (dg > 0xff) dg = 0xff;
            if (db < 0) db = 0; if (db > 0xff) db = 0xff;

            byte a = (byte)(Math.Round(da, MidpointRounding.AwayFromZero));

            byte r = (byte)(Math.Round(dr, MidpointRounding.AwayFromZero));
            byte g = (byte)(Math.Round(dg, MidpointRounding.AwayFromZero));
            byte b = (byte)(Math.Round(db, MidpointRounding.AwayFromZero));

            return new Colour(a, r, g, b);
        }

        /// <summary>
        /// Maps progress into the span, for example 0.3 in 0.2..0.6 gives 0.25. The result is not
        /// clamped and needs RangeMax &gt; RangeMin.
        /// </summary>
        public static double ColMapProgressRemap(double PaletteProgress, double RangeMin, double RangeMax)
        {
            PaletteProgress = (PaletteProgress - RangeMin) / (RangeMax - RangeMin);
            return PaletteProgress;
        }

        /// <summary>
        /// Each channel is mixed straight from its byte value in ARGB, without converting to HSL or
        /// correcting gamma.
        /// </summary>
        public static Colour ColMapLinearMix(Colour Start, Colour End, double PaletteProgress)
        {
            if (PaletteProgress < 0) PaletteProgress = 0;
            if (PaletteProgress > 1) PaletteProgress = 1;

            double dA = ((double)Start.A) + (((double)End.A) - ((double)Start.A)) * PaletteProgress;
            double dR = ((double)Start.R) + (((double)End.R) - ((double)Start.R)) * PaletteProgress;
            double dG = ((double)Start.G) + (((double)End.G) - ((double)Start.G)) * PaletteProgress;
            double dB = ((double)Start.B) + (((double)End.B) - ((double)Start.B)) * PaletteProgress;

            // Explicitly range limit in case we get stupid inputs like alpha > 1 etc

            if (dA < 0) dA = 0;
            if (dA > 255) dA = 255;

            if (dR < 0) dR = 0;
            if (dR > 255) dR = 255;

            if (dG < 0) dG = 0;
            if (dG > 255) dG = 255;

            if (dB < 0) dB = 0;
            if (dB > 255) dB = 255;

            // Explicitly round halves away from zero (.0-.4999 is rounded down, .5-.999 is rounded up)
            byte A = (byte)(Math.Round(dA, MidpointRounding.AwayFromZero));
            byte R = (byte)(Math.Round(dR, MidpointRounding.AwayFromZero));
            byte G = (byte)(Math.Round(dG, MidpointRounding.AwayFromZero));
            byte B = (byte)(Math.Round(dB, MidpointRounding.AwayFromZero));

            return new Colour(A, R, G, B);
        }

        #endregion
    }
}
