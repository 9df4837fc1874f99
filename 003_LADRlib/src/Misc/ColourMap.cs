/*
 * Defines a colour gradient as a list of nodes, each holding a position from 0 to 1 and a colour,
 * kept sorted by position. AddNode merges nodes at equal positions and re-sorts, and Clone and
 * CopyFrom rebuild through it, so their lists come out ordered too. Colour lookups go through
 * ColourMapHelper.ColMapMixer, which follows the Interpolation mode and only works on a map that
 * passes IsValid. Optimisation clones the map once per interpolation mode, strips nodes that the
 * remaining nodes can reproduce within a tolerance, and keeps the smallest result.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Misc
{

    /// <summary>
    /// Nodes compare by Location, so List.Sort keeps a map ascending. CompareTo returns -1 for null
    /// or for objects that are not nodes.
    /// </summary>
    [Serializable]
    public class ColourMapNode : IComparable
    {
        public double Location = 0;
        public Colour Colour = new Colour();

        public ColourMapNode()
        {

        }

        public ColourMapNode(double _Location, Colour _Colour)
        {
            Location = _Location;
            Colour = _Colour;
        }

        public ColourMapNode Clone()
        {
            ColourMapNode Clone = new ColourMapNode();

            Clone.Location = Location;
            if (Colour != null) Clone.Colour = Colour.Clone();

            return Clone;
        }

        public bool IsValid()
        {
            if (Location < 0 | Location > 1 | double.IsNaN(Location) | double.IsInfinity(Location)) return false;

            return true;
        }


        public int CompareTo(Object obj)
        {
            if (obj == null) return -1;

            if (obj is ColourMapNode)
            {
                ColourMapNode Other = obj as ColourMapNode;
                return Location.CompareTo(Other.Location);
            }

            return -1;
        }
    }

    [Serializable]
    public class ColourMap
    {
        public ColMapInterpolation Interpolation = ColMapInterpolation.Cubic;
        public string Description = "";
        public List<ColourMapNode> Nodes = new List<ColourMapNode>();

        public ColourMap()
        {

        }

        /// <summary>
        /// Nodes are re-added through AddNode, so the clone comes out sorted and any nodes sharing
        /// a position collapse into one.
        /// </summary>
        public ColourMap Clone()
        {
            ColourMap Clone = new ColourMap();
            Clone.Description = Description;
            Clone.Interpolation = Interpolation;

            foreach (ColourMapNode Node in Nodes)
            {
                Clone.AddNode(Node.Clone());
            }

            return Clone;
        }

        public void CopyFrom(ColourMap aMap)
        {
            if (aMap == null) return;

            this.Description = aMap.Description;
            this.Interpolation = aMap.Interpolation;
            this.Nodes.Clear();

            foreach (ColourMapNode Node in aMap.Nodes)
            {
                this.AddNode(Node.Clone());
            }
        }

        public int N
        {
            get
            {
                return Nodes.Count;
            }
        }

        public ColourMapNode FirstNode
        {
            get
            {
                // FirstNode and LastNode are the extremes only while Nodes is sorted, and both are
                // null on an empty list.
                if (Nodes.Count <= 0) return null;
                return Nodes[0];
            }
        }

        public ColourMapNode LastNode
        {
            get
            {
                if (Nodes.Count <= 0) return null;
                return Nodes[Nodes.Count - 1];
            }
        }

        public void Sort()
        {
            Nodes.Sort();
        }

        public Colour GetColour(double ColMapProgress)
        {
            return ColourMapHelper.ColMapMixer(ColMapProgress, this);
        }

        public bool IsValid()
        {
            if (Nodes.Count != Nodes.Count) return false;
            // A map with fewer than two nodes, or with endpoints not exactly at 0 and 1, is
            // invalid, and the mixers then return Colour(0, 0, 0).
            if (Nodes.Count < 2) return false;
            if (FirstNode.Location != 0) return false;
            if (LastNode.Location != 1) return false;

            foreach (ColourMapNode Node in Nodes)
            {
                if (!Node.IsValid()) return false;
            }

            return true;
        }

        public void AddNode(ColourMapNode NewNode)
        {
            foreach (ColourMapNode Node in Nodes)
            {
                // A node at exactly the same position keeps its place but takes the new colour,
                // and the NewNode object itself is dropped.
                if (Node.Location == NewNode.Location)
                {
                    Node.Colour = NewNode.Colour;
                    return;
                }
            }

            Nodes.Add(NewNode);
            Sort();
        }

        public void DeleteNode(ColourMapNode ToDelete)
        {
            // The endpoints cannot be deleted, which keeps a valid map valid. The lookup is by
            // reference, because ColourMapNode does not override Equals.
            if (!Nodes.Contains(ToDelete)) return;
            if (FirstNode == ToDelete) return;
            if (LastNode == ToDelete) return;

            Nodes.Remove(ToDelete);
            Sort();
        }

        public void AddNode(double Location, Colour Colour)
        {
            AddNode(new ColourMapNode(Location, Colour));
        }

        // Optimises - assumes that the 'interpolation' mode has already been set
        public void OptimiseAndPickInterpolation(double Delta)
        {
            // Each mode is optimised on its own clone. Ties go to None, then Linear, then Cubic,
            // because the checks run in that order.
            ColourMap MapNone = Clone(); MapNone.Interpolation = ColMapInterpolation.None;
            ColourMap MapLinear = Clone(); MapLinear.Interpolation = ColMapInterpolation.Linear;
            ColourMap MapCubic = Clone(); MapCubic.Interpolation = ColMapInterpolation.Cubic;

            Util.Parallel.RunTasks(new List<Action>() {(new Action(() => { MapNone.Optimise(Delta); })),
            (new Action(() => { MapLinear.Optimise(Delta); })),
            (new Action(() => { MapCubic.Optimise(Delta); }))});

            if (MapNone.N <= MapLinear.N & MapNone.N <= MapCubic.N)
            {
                this.CopyFrom(MapNone);
                return;
            }

            if (MapLinear.N <= MapNone.N & MapLinear.N <= MapCubic.N)
            {
                this.CopyFrom(MapLinear);
                return;
            }

            // Otherwise use this.
            this.CopyFrom(MapCubic);

            // If it still ended up as a cubic optimisation, then we need to check the Interpolation method is still valid
            // Cubic colourmaps require at LEAST 5 nodes
            if (this.Interpolation == ColMapInterpolation.Cubic)
            {
                if (this.N < 5) this.Interpolation = ColMapInterpolation.Linear;
            }
        }

        public void Optimise(double Delta)
        {
            int N = this.N;
            // Passes repeat until one removes nothing, because each removal changes what the
            // neighbouring nodes must reproduce.
            do
            {
                N = OptimisePass(Delta);
            } while (N > 0);
        }

        public int OptimisePass(double Delta)
        {
            int Removed = 0;

            // Walks interior nodes from the end so that RemoveAt leaves lower indices valid, and
            // steps by 2 so two neighbours are never judged in the same pass. With 6 nodes it
            // tests indices 4 and 2.
            for (int i = N - 2; i >= 1; i -= 2)
            {
                ColourMapNode TestNode = Nodes[i];
                // The test map is cloned from the current, already thinned list, so later tests
                // account for earlier removals.
                ColourMap TestMap = this.Clone();
                TestMap.Nodes.RemoveAt(i);

                // A node is removed when the map without it reproduces its colour at its own
                // position within Delta.
                if (TestMap.GetColour(TestNode.Location).Delta(TestNode.Colour) < Delta)
                {
                    Nodes.RemoveAt(i);
                    Removed += 1;
                }
            }

            return Removed;
        }

        public void Reverse()
        {
            // Mirroring swaps 0 and 1, and Sort restores ascending order, so a valid map stays
            // valid.
            if (!IsValid()) return;

            foreach (ColourMapNode Node in Nodes)
            {
                Node.Location = 1 - Node.Location;
            }

            Sort();
        }

        /// <summary>
        /// Distributes nodes evenly
        /// </summary>
        public void Distribute()
        {
            if (!IsValid()) return;

            // Interior nodes move to i/(N-1). With 5 nodes they land at 0.25, 0.5 and 0.75, and
            // the endpoints stay at 0 and 1.
            double NinvMinus1 = 1.0 / (N - 1);

            for (int i = 1; i < (N - 1); i++)
            {
                Nodes[i].Location = NinvMinus1 * i;
            }

            Sort();
        }

        public void RandomColours()
        {
            foreach (ColourMapNode Node in Nodes)
            {
                Node.Colour = new Colour(true);
            }
        }

        public void RandomMap(int NewN)
        {
            // Always clear existing
            Nodes.Clear();
            // Always have first and last nodes
            Nodes.Add(new ColourMapNode(0, new Colour(true)));
            Nodes.Add(new ColourMapNode(1, new Colour(true)));

            // Limit size
            if (NewN < 2) NewN = 2;
            if (NewN > 256) NewN = 256;

            // Nodes are added directly rather than through AddNode, and the evenly spaced
            // positions never coincide. NewN is clamped to 2 to 256, so 4 gives interior nodes at
            // 1/3 and 2/3.
            double NinvMinus1 = 1.0 / (NewN - 1);

            for (int i = 1; i < (NewN - 1); i++)
            {
                Nodes.Add(new ColourMapNode(NinvMinus1 * i, new Colour(true)));
            }

            Sort();
        }

        public void VeryRandomMap()
        {
            // Always clear existing
            Nodes.Clear();
            // Always have first and last nodes
            Nodes.Add(new ColourMapNode(0, new Colour(true)));
            Nodes.Add(new ColourMapNode(1, new Colour(true)));

            // Limit size
            int NewN = Util.Rand.NextIntInclusive(2, 50);
            if (NewN < 2) NewN = 2;
            if (NewN > 256) NewN = 256;

            for (int i = 1; i < (NewN - 1); i++)
            {
                // Interior positions are random, so spacing is uneven; the Sort afterwards places
                // them between the two endpoints.
                Nodes.Add(new ColourMapNode(Util.Rand.NextDouble(0, 1), new Colour(true)));
            }

            Sort();

            int InterpolationMode = Util.Rand.NextIntInclusive(1,3);

            switch (InterpolationMode)
            {
                case 2: Interpolation = ColMapInterpolation.Linear; break;
                case 3: Interpolation = ColMapInterpolation.Cubic; break;
                default: Interpolation = ColMapInterpolation.None; break;
            }
        }
    }
}
