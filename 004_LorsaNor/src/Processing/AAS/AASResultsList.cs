/*
 * Builds a four-stage tree of results from a project's analysis data and paints it as columns of
 * boxes with coloured time bars, a column header and a colour legend. UpdateGUI decides whether
 * the control is visible. It reads Legend and fills ResultsTable, either with one bare start node
 * per integration period or, when AASDebug_v1 records exist, with a start → major signal →
 * composition → trace tree; unless the full-tree view is chosen, it prunes branches that have no
 * trace node. LayoutGUI then sizes the scroll bar. On each paint, Render turns ResultsTable into a
 * RenderingTree and per-sample hit boxes in canvas coordinates and maps them into the control
 * through the scroll offset and header. Mouse and key input change the hovered or selected log
 * book entry and go through OnWasEdited, which raises WasEdited when subscribed and otherwise
 * calls UpdateGUI.
 */
using LADRlib;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.Analysis;
using LADRlib.LogBook;
using LADRlib.Processing.AAS;
using LorsaNor.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace LorsaNor.Processing.AAS
{
    public partial class AASResultsList : UserControl
    {
        /// <summary>
        /// Source of the log book, analysis log, quantification setups and debug records; while it
        /// is null, UpdateGUI hides the control and the arrow keys do nothing.
        /// </summary>
        Project WorkingProject;
        Profile WorkingProfile;
        /// <summary>
        /// Rebuilt on every Render, with one entry per run of consecutive results that share a log
        /// book entry; hover and click tests read each entry's LastPaintedRec, so they always
        /// reflect the most recent paint.
        /// </summary>
        private List<SourceSampleLogEntry> SampleHitBoxes = new List<SourceSampleLogEntry>();
        /// <summary>
        /// Root nodes of the results tree, replaced on each UpdateGUI; their order sets the row
        /// order and decides which results are grouped under one sample hit box.
        /// </summary>
        private List<AASNode_Start> ResultsTable = new List<AASNode_Start>();
        /// <summary>
        /// Maps a quantification setup name, as returned by GetQSName, to the colour used for its
        /// time-bar segments and legend entry.
        /// </summary>
        public Dictionary<string, Colour> Legend = new Dictionary<string, Colour>();
        /// <summary>
        /// Kept so that OnMouseMove repaints only when the pointer crosses into a different hit
        /// box, not on every move.
        /// </summary>
        SourceSampleLogEntry LastHitBoxMouseIsOver = null;
        /// <summary>
        /// Collapsed gives one row per sample with all results merged; Expanded gives one row per
        /// leaf after pruning; ExpandedFullTree gives one row per leaf with nothing pruned.
        /// </summary>
        public enum ViewStyle { Collapsed, Expanded, ExpandedFullTree };
        private ViewStyle _DisplayStyle = ViewStyle.Collapsed;
        /// <summary>
        /// Held in control coordinates, the same space as LastPaintedRec, so the two can be
        /// compared directly.
        /// </summary>
        public Point CurrentMouseLocation = Point.Empty;
        /// <summary>
        /// Highlighted hit box; set by clicks and the arrow keys, cleared by Escape or by clicking
        /// outside every hit box.
        /// </summary>
        public LogBookEntry SelectedLogBookEntry;
        /// <summary>
        /// Height of one row in canvas pixels; every node box and the whole canvas height are
        /// multiples of it, e.g. 10 rows give (10 + 1) * 48 = 528 pixels in GetTotalHeight.
        /// </summary>
        private int ItemHeight = 48;
        private int ItemPadding = 6;
        private int TopPadding = 20;
        private int BottomPadding = 40;
        /// <summary>
        /// Pixels kept free at the right of the canvas for the legend; the four stage columns share
        /// the rest.
        /// </summary>
        private int LegendWidth = 200;
        /// <summary>
        /// Height of the header strip; MapPointToControl shifts every canvas point down by this
        /// amount, and the view height is reduced by it.
        /// </summary>
        private int HeaderHeight = 32;
        /// <summary>
        /// Once set by FormSavingAndClosing it is never cleared here, so from then on OnWasEdited,
        /// InitControl and UpdateGUI all return at once.
        /// </summary>
        bool IsFormSavingAndClosing = false;

        /// <summary>
        /// ResizeRedraw repaints the whole control when it is resized, and DoubleBuffered paints
        /// off-screen first, which keeps the full repaint on each scroll and hover from flickering.
        /// </summary>
        public AASResultsList()
        { 
            InitializeComponent();
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.SizeChanged += AASResultsList_SizeChanged;
        }

        /// <summary>
        /// Whether the scroll bar is needed, and its page size, depend on the control's height, so
        /// the layout is redone on every size change.
        /// </summary>
        private void AASResultsList_SizeChanged(object sender, EventArgs e)
        {
            LayoutGUI();
        }

        /// <summary>
        /// The setter calls OnWasEdited only when the value actually changes; that refresh matters
        /// because UpdateGUI prunes the tree differently per style and Render lays rows out
        /// differently.
        /// </summary>
        public ViewStyle DisplayStyle
        {
            get
            {
                return _DisplayStyle;
            }
            set
            {
                if (value != _DisplayStyle)
                {
                    _DisplayStyle = value;
                    OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Matches the exact enum names with plain string equality, so case differences, null or
        /// any unknown text all fall back to Collapsed; GetDisplayStyleString produces strings this
        /// accepts.
        /// </summary>
        public void SetDisplayStyleFromString(string Value)
        {
            if (Value == ViewStyle.Collapsed.ToString()) { DisplayStyle = ViewStyle.Collapsed; return; }
            else if (Value == ViewStyle.Expanded.ToString()) { DisplayStyle = ViewStyle.Expanded; return; }
            else if (Value == ViewStyle.ExpandedFullTree.ToString()) { DisplayStyle = ViewStyle.ExpandedFullTree; return; }
            else { DisplayStyle = ViewStyle.Collapsed; return; }
        }

        public string GetDisplayStyleString()
        {
            return DisplayStyle.ToString();
        }


        /// <summary>
        /// When this event has a subscriber, OnWasEdited raises it instead of calling UpdateGUI, so
        /// the redraw then depends on that handler.
        /// </summary>
        public event EventHandler WasEdited;
        public void OnWasEdited()
        {
            // Blocks both the event and the fallback refresh once the form is closing.
            if (IsFormSavingAndClosing) return;
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else
            {
                UpdateGUI();
            }
        }

        /// <summary>
        /// The flag is set before UpdateObjects, so the OnWasEdited that UpdateObjects calls
        /// returns immediately.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
        }

        /// <summary>
        /// Only stores the references; nothing is built or drawn until UpdateGUI runs.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) return;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
        }

        /// <summary>
        /// Rebuilds Legend and ResultsTable from WorkingProject, then re-lays out the scroll bar
        /// and requests a paint; Render reads only ResultsTable, so changes to the project show up
        /// only after this runs.
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            // Nothing is built while the control sits outside a live form, for example before it
            // is added to one or while that form is being disposed.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;
            // Each of the following checks hides the control when a prerequisite is missing: no
            // project, no log book entries, no quantification setups, or no setups returned in
            // priority order.
            if (WorkingProject == null)
            {
                this.Visible = false;
                return;
            }
            if (WorkingProject.LogBookLedger.Log.Count <= 0)
            {
                this.Visible = false;
                return;
            }

            if (WorkingProject.QuantificationSetups.QuantSetups.Count <= 0)
            {
                this.Visible = false;
                return;
            }
            if (LADRlib.Processing.AAS.AAS.GetAvailableQSsInPriorityOrder(WorkingProject).Count <= 0)
            {
                this.Visible = false;
                return;
            }
            this.Visible = true;

            // Re-read on every update so that the bar colours and the legend follow the project's
            // current setups.
            Legend = LADRlib.Processing.AAS.AAS.GetAASQSLegend(WorkingProject);

            // A new list, so nodes from the previous build are never mixed with the new ones.
            ResultsTable = new List<AASNode_Start>();
            // Without debug records, each integration period becomes a childless start node with a
            // null QS and a null SourceTP; Render therefore draws only a label and image with no
            // time bar, plus a single "Nothing Selected" terminal.
            if (WorkingProject.AASDebug_v1 == null)
            {
                foreach (AnalysisLogEntry ale in WorkingProject.AnalysisLog.AnalysisList)
                {
                    foreach (var tp in ale.IntegrationPeriods)
                    {

                        AASNode_Start v = new AASNode_Start();
                        v.SourceALE = ale;
                        // Consecutive nodes that resolve to the same log book entry are later
                        // grouped into one hit box, and in Collapsed view into one row.
                        v.SourceLBE = WorkingProject.LogBookLedger.GetContainingSample(tp);
                        v.SourceTP = null;
                        v.OriginalTP = tp;

                        v.Children = new List<AASNode_MajSignal>();

                        ResultsTable.Add(v);
                    }
                }
            }
            else
            {
                // With debug records, each Start period of each run record becomes a start node.
                // All nodes built from one sample record share its total source period as
                // SourceTP, so their time bars use the same scale.
                foreach (var sourcesp_record in WorkingProject.AASDebug_v1.SampleRecords)
                {
                    foreach (var radebug_record in sourcesp_record.RunRecords)
                    {
                        foreach (var tp in radebug_record.Start)
                        {
                            AASNode_Start v = new AASNode_Start();
                            v.QS = WorkingProject.QuantificationSetups.GetByName(radebug_record.QSname);
                            // SourceTP gives the time-bar range for this whole branch, while
                            // OriginalTP is the part of it drawn as the coloured segment.
                            v.SourceTP = sourcesp_record.GetTotalSourceTP();
                            v.OriginalTP = tp;
                            v.SourceALE = WorkingProject.AnalysisLog.GetContainingEntryFromBaseList(tp);
                            v.SourceLBE = WorkingProject.LogBookLedger.GetContainingSample(tp);

                            v.Children = new List<AASNode_MajSignal>();

                            // Children are attached by containment: a major-element period joins
                            // this start node only when tp.Contains(tp2) is true. Compositions are
                            // tested against each major signal and traces against each composition
                            // in the same way, so a period that several parents contain is added
                            // under each of them.
                            foreach (var tp2 in radebug_record.AfterMajorElements)
                            {
                                if (tp.Contains(tp2))
                                {
                                    AASNode_MajSignal w = new AASNode_MajSignal();
                                    w.Parent = v;
                                    w.TP = tp2;
                                    w.QS = WorkingProject.QuantificationSetups.GetByName(radebug_record.QSname);
                                    v.Children.Add(w);

                                    w.Children = new List<AASNode_MajComp>();

                                    foreach (var tp3 in radebug_record.AfterComposition)
                                    {
                                        if (tp2.Contains(tp3))
                                        {
                                            AASNode_MajComp x = new AASNode_MajComp();
                                            x.Parent = w;
                                            x.TP = tp3;
                                            x.QS = WorkingProject.QuantificationSetups.GetByName(radebug_record.QSname);
                                            w.Children.Add(x);

                                            x.Children = new List<AASNode_Trace>();

                                            foreach (TimePeriod tp4 in radebug_record.AfterTraceElements)
                                            {
                                                if (tp3.Contains(tp4))
                                                {
                                                    AASNode_Trace y = new AASNode_Trace();
                                                    y.Parent = x;
                                                    y.TP = tp4;
                                                    y.QS = WorkingProject.QuantificationSetups.GetByName(radebug_record.QSname);
                                                    x.Children.Add(y);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Added even when no child was attached, so Render can still show a
                            // "Nothing Selected" terminal next to it.
                            ResultsTable.Add(v);
                        }
                    }
                }

                //Prune the tree?
                if (DisplayStyle == ViewStyle.Collapsed | DisplayStyle == ViewStyle.Expanded)
                {
                    // Loops run backwards so that RemoveAt does not shift entries that have not
                    // been visited yet. A major-signal node with no trace anywhere below it is
                    // removed, and inside the kept ones each composition without traces is
                    // removed. Start nodes stay even when all their children go, and
                    // ExpandedFullTree skips this block entirely.
                    for (int i = ResultsTable.Count - 1; i >= 0; i--)
                    {
                        for (int j = ResultsTable[i].Children.Count - 1; j >= 0; j--)
                        {
                            if (ResultsTable[i].Children[j].AnyChildrenAtBottomLevel() == false) ResultsTable[i].Children.RemoveAt(j);
                            else
                            {
                                for (int k = ResultsTable[i].Children[j].Children.Count - 1; k >= 0; k--)
                                {
                                    if (ResultsTable[i].Children[j].Children[k].AnyChildrenAtBottomLevel() == false) ResultsTable[i].Children[j].Children.RemoveAt(k);
                                }
                            }
                        }
                    }
                }
            }

            // The scroll bar maximum must match the new row count before the repaint that
            // Invalidate requests reads its value.
            LayoutGUI();
            this.Invalidate();
        }

        /// <summary>
        /// Counts the rows of the canvas. Collapsed counts each change of SourceLBE between
        /// neighbouring entries, so entries A, A, B, A give 3 rows; the expanded views add each
        /// start node's leaf count from GetHeight.
        /// </summary>
        private int GetTotalNumItems()
        {
            if (ResultsTable == null) return 0;
            LogBookEntry PrevLogBookEntry = null;
            int itemNum = 0;
            foreach (var v in ResultsTable)
            {
                if (DisplayStyle == ViewStyle.Collapsed)//One per sample
                {
                    if (v.SourceLBE != PrevLogBookEntry)
                    {
                        itemNum++;
                        PrevLogBookEntry = v.SourceLBE;
                    }
                }
                else
                {
                    itemNum += v.GetHeight();
                }
            }
            return itemNum;
        }

        /// <summary>
        /// One extra row is added on top of the item count, e.g. 5 items give 6 * 48 = 288 pixels.
        /// </summary>
        private int GetTotalHeight()
        {
            return (GetTotalNumItems() + 1) * ItemHeight;
        }

        private void UpdateObjects()
        {
            OnWasEdited();
        }

        /// <summary>
        /// Hides the scroll bar when the whole canvas fits. Otherwise Maximum becomes the canvas
        /// height in pixels and LargeChange the visible height below the header, since OnPaint uses
        /// the bar's Value directly as the canvas Y offset.
        /// </summary>
        public void LayoutGUI()
        {
            int gH = GetTotalHeight();
            if (gH <= this.Height)
            {
                vScrollBar1.Visible = false;
                return;
            }
            int NewMax = gH;
            vScrollBar1.Maximum = NewMax;
            vScrollBar1.LargeChange = this.Height - HeaderHeight;
            vScrollBar1.Visible = true;
        }

        #region Rendering Classes

        /// <summary>
        /// Clickable band for one sample. LogBookEntryRec is in canvas coordinates and spans the
        /// four stage columns; LastPaintedRec is the same band in control coordinates as of the
        /// last paint.
        /// </summary>
        public class SourceSampleLogEntry
        {
            public LogBookEntry LBE;
            public Rectangle LogBookEntryRec;
            public Rectangle LastPaintedRec = Rectangle.Empty;

            public SourceSampleLogEntry(LogBookEntry _LBE, Rectangle Rec)
            {
                LBE = _LBE;
                LogBookEntryRec = Rec;
            }
        }

        /// <summary>
        /// Root of one branch, for one start period; its Children are the stage 1 major-signal
        /// nodes.
        /// </summary>
        public class AASNode_Start 
        {
            /// <summary>
            /// The quantification setup used.
            /// </summary>
            public QuantSetup QS;

            /// <summary>
            /// The overall TP to plot this in.  Should be the same TP for all nodes in one branch 
            /// </summary>
            public TimePeriod SourceTP;

            /// <summary>
            /// Time Period for for just this QuantSetup
            /// </summary>
            public TimePeriod OriginalTP;

            /// <summary>
            /// The AnalysisLog entry this came from. Should the SampleRecords get edited
            /// This AnalysisLogEntry would no longer be in the main list of AnalaysisLogEntries
            /// These SR. SA etc should still be in the list of BaseEntries
            /// </summary>
            public AnalysisLogEntry SourceALE = null;

            /// <summary>
            /// Log book entry this came from
            /// </summary>
            public LogBookEntry SourceLBE = null;


            public List<AASNode_MajSignal> Children = new List<AASNode_MajSignal>();


            public string GetQSName()
            {
                if (QS == null) return "";
                return QS.UniqueName;
            }

            /// <summary>
            /// Also false when the list is null, which GetHeight relies on to treat the node as a
            /// single row.
            /// </summary>
            public bool AnyChildren()
            {
                return (Children != null && Children.Count > 0);
            }
            /// <summary>
            /// True only if some composition anywhere below holds at least one trace; the pruning
            /// in UpdateGUI uses this to drop branches without traces.
            /// </summary>
            public bool AnyChildrenAtBottomLevel()
            {
                foreach (var c in Children)
                {
                    if (c.AnyChildrenAtBottomLevel()) return true;
                }
                return false;
            }

            /// <summary>
            /// Number of rows the branch takes, equal to its leaf count, where a childless node
            /// still takes one row for its terminal. For example, a first major signal whose
            /// compositions hold 3 traces and 0 traces counts 3 + 1 = 4 rows; with a second,
            /// childless major signal the total is 5.
            /// </summary>
            public int GetHeight()
            {
                if (AnyChildren() == false) return 1;

                int h = 0;
                foreach (var c in Children)
                {
                    h += c.GetHeight();
                }
                return h;
            }

            /// <summary>
            /// Prefers the analysis log entry, numbered from 1 in the base list when that list can
            /// be restored and in the current list otherwise. A third entry gives "AL#3 - name",
            /// and an entry missing from the list gives "AL#0" because IndexOf returns -1. Without
            /// an entry it falls back to "LB#n - sample name", and with neither it returns an empty
            /// string.
            /// </summary>
            public string GetNodeLabel(Project WorkingProject)
            {
                StringBuilder s = new StringBuilder();
                if (SourceALE != null)
                {
                    if (WorkingProject.AnalysisLog.CanRestoreBaseAnalysisList())
                    {
                        s.Append("AL#");
                        s.Append(WorkingProject.AnalysisLog.BaseAnalysisList.IndexOf(SourceALE) + 1);
                        s.Append(" - ");
                        s.Append(SourceALE.Name);
                    }
                    else
                    {
                        s.Append("AL#");
                        s.Append(WorkingProject.AnalysisLog.AnalysisList.IndexOf(SourceALE) + 1);
                        s.Append(" - ");
                        s.Append(SourceALE.Name);
                    }
                }
                else if (SourceLBE != null)
                {
                    s.Append("LB#");
                    s.Append(WorkingProject.LogBookLedger.Log.IndexOf(SourceLBE) + 1);
                    s.Append(" - ");
                    s.Append(SourceLBE.SampleName);
                }
                return s.ToString();
            }
            /// <summary>
            /// Null when there is no log book entry, in which case RenderNode draws no image and
            /// places the label at the left edge.
            /// </summary>
            public Image GetNodeImage()
            {
                if (SourceLBE != null)
                {
                    return GUIHelpers.MakeSampleTypeComboImage(SourceLBE.LogBookEntryType.SampleTypes);
                }
                return null;
            }
        }

        /// <summary>
        /// Stage 1 node, whose Children are the composition periods its TP contains.
        /// </summary>
        public class AASNode_MajSignal
        {
            /// <summary>
            /// This is a pointer to the quantification setup used
            /// </summary>
            public QuantSetup QS;

            /// <summary>
            /// this is the integration period for the major elements signal
            /// </summary>
            public TimePeriod TP;

            public AASNode_Start Parent;
            public List<AASNode_MajComp> Children = new List<AASNode_MajComp>();


            public string GetQSName()
            {
                if (QS == null) return "";
                return QS.UniqueName;
            }
            public bool AnyChildren()
            {
                return (Children != null && Children.Count > 0);
            }
            /// <summary>
            /// True when any composition child holds traces, so a major signal survives pruning if
            /// at least one of its compositions does.
            /// </summary>
            public bool AnyChildrenAtBottomLevel()
            {
                foreach (var c in Children)
                {
                    if (c.AnyChildrenAtBottomLevel()) return true;
                }
                return false;
            }

            /// <summary>
            /// Leaf rows under this node, with a childless node counting as one row.
            /// </summary>
            public int GetHeight()
            {
                if (AnyChildren() == false) return 1;

                int h = 0;
                foreach (var c in Children)
                {
                    h += c.GetHeight();
                }
                return h;
            }
        }

        /// <summary>
        /// Stage 2 node, whose Children are the trace periods its TP contains.
        /// </summary>
        public class AASNode_MajComp
        {
            /// <summary>
            /// This is a pointer to the quantification setup used
            /// </summary>
            public QuantSetup QS;

            /// <summary>
            /// this is the integration period for the major elements composition
            /// </summary>
            public TimePeriod TP;

            public AASNode_MajSignal Parent;
            public List<AASNode_Trace> Children = new List<AASNode_Trace>();

            public string GetQSName()
            {
                if (QS == null) return "";
                return QS.UniqueName;
            }

            public bool AnyChildren()
            {
                return (Children != null && Children.Count > 0);
            }
            /// <summary>
            /// Traces are the bottom level, so this node reports true as soon as it holds at least
            /// one trace.
            /// </summary>
            public bool AnyChildrenAtBottomLevel()
            {
                if(Children.Count >0) return true;
                return false;
            }
            /// <summary>
            /// Leaf rows under this node, which equals the trace count, or one row when there are
            /// no traces.
            /// </summary>
            public int GetHeight()
            {
                if (AnyChildren() == false) return 1;

                int h = 0;
                foreach (var c in Children)
                {
                    h += c.GetHeight();
                }
                return h;
            }
        }

        /// <summary>
        /// Stage 3 leaf, drawn in the last column.
        /// </summary>
        public class AASNode_Trace
        {
            /// <summary>
            /// This is a pointer to the quantification setup used
            /// </summary>
            public QuantSetup QS;

            /// <summary>
            /// this is the integration period for the trace elements
            /// </summary>
            public TimePeriod TP;

            /// <summary>
            /// what it is. ie Inclusion,  Diffuse
            /// </summary>
            public string TYPE = "";

            public AASNode_MajComp Parent;

            public string GetQSName()
            {
                if (QS == null) return "";
                return QS.UniqueName;
            }

            /// <summary>
            /// Every trace takes exactly one row.
            /// </summary>
            public int GetHeight()
            {
                return 1;
            }
        }


        /// <summary>
        /// Drawable box built by Render. ElementRec is in canvas coordinates and is already shrunk
        /// by ItemPadding. Each TimePeriods pair holds a setup name and its periods, drawn as
        /// coloured segments on the OverallTP scale, and each entry in Children gets a connecting
        /// line from this box.
        /// </summary>
        public class RenderingNode
        {
            /// <summary>
            /// This is the canvas rectangle for the item
            /// </summary>
            public Rectangle ElementRec;
            
            public string NodeLabel = "";
            public Color NodeBackColor = Color.White;
            public Image NodeImage = null;
            
            /// <summary>
            /// In Collapsed view one node gathers several pairs, one per merged result, so segments
            /// from several setups share one bar.
            /// </summary>
            public List<Tuple<string , List<TimePeriod>>> TimePeriods = new List<Tuple<string, List<TimePeriod>>>();
            public List<RenderingNode> Children = new List<RenderingNode>(); 

            /// <summary>
            /// All timeperiods here should be contained in the overall
            /// </summary>
            public TimePeriod OverallTP;

            /// <summary>
            /// Placeholder for a stage with nothing in it. OverallTP is null, so no time bar is
            /// drawn, and the label names the start node's setup when it has one, e.g. Nothing
            /// Selected by "QS1".
            /// </summary>
            public void SetAsTerminalNode(Rectangle ElementRenderRec, AASNode_Start StartingNode)
            {
                ElementRec = ElementRenderRec;
                NodeBackColor = Color.LightGoldenrodYellow;
                OverallTP = null;
                NodeLabel = "Nothing Selected";
                if (string.IsNullOrEmpty(StartingNode.GetQSName()) == false) NodeLabel += " by \"" + StartingNode.GetQSName() + "\"";
            }

            /// <summary>
            /// Whether it can contain an image to draw
            /// </summary>
            public bool HasImage
            {
                get
                {
                    return (NodeImage != null);
                }
            }
            /// <summary>
            /// Whether it can contain a label to draw
            /// </summary>
            public bool HasLabel
            {
                get
                {
                    // False for null, empty or whitespace-only labels.
                    return !string.IsNullOrEmpty(NodeLabel) & !string.IsNullOrWhiteSpace(NodeLabel);
                }
            }
            /// <summary>
            /// Whether it can contain a label or image to draw
            /// </summary>
            public bool HasImageOrLabel
            {
                get
                {
                    return (HasImage | HasLabel);
                }
            }

            /// <summary>
            /// Get the view for rec without the padding, and adjust so it won't be large than the element height
            /// </summary>
            public Rectangle GetRenderRec(int ItemHeight, int Padding)
            {
                // The drawn box is at most one item tall, minus padding, and is centred vertically
                // in the element. With ItemHeight 48 and Padding 6, a three-row element of height
                // 132 gets a 36-pixel box at Y + 66 - 18. Width and height are never below 5.
                int nodeHeight = ItemHeight - Padding * 2;
                if (nodeHeight > ElementRec.Height) nodeHeight = ElementRec.Height;
                if (nodeHeight < 5) nodeHeight = 5;

                // The width loses the padding on both sides, so a 121-wide element gives 109, and
                // the box starts Padding pixels in from the left.
                int nodeWidth = ElementRec.Width - Padding * 2;
                if (nodeWidth > ElementRec.Width) nodeWidth = ElementRec.Width;
                if (nodeWidth < 5) nodeWidth = 5;

                int ViewX = ElementRec.Left + Padding;
                int ViewY = ElementRec.Y + ElementRec.Height / 2 - nodeHeight / 2;


                return new Rectangle(ViewX, ViewY, nodeWidth, nodeHeight);
            }

            /// <summary>
            /// Left edge at mid-height; lines coming from a parent end here.
            /// </summary>
            public Point GetNodeP1(int ItemHeight, int Padding)
            {
                Rectangle viewRec = GetRenderRec(ItemHeight, Padding);
                return new Point(viewRec.Left + (int)(viewRec.Width * 0.0), viewRec.Top + viewRec.Height / 2);
            }

            /// <summary>
            /// Lines to children start 5% in from the right edge, e.g. 5 pixels inside a 100-wide
            /// box, at mid-height.
            /// </summary>
            public Point GetNodeP2(int ItemHeight, int Padding)
            {
                Rectangle viewRec = GetRenderRec(ItemHeight, Padding);
                return new Point(viewRec.Right - (int)(viewRec.Width * 0.05), viewRec.Top + viewRec.Height / 2);
            }
        }

        /// <summary>
        /// Root nodes for one paint; built again from ResultsTable inside every Render call.
        /// </summary>
        public class RenderingTree
        {
            public List<RenderingNode> Nodes = new List<RenderingNode>();
        }
        #endregion

        #region Rendering

        /// <summary>
        /// CanvasRec is the full tree area excluding the scroll bar. ViewRec is the window onto it
        /// below the header, offset by the scroll value only while the bar is visible, so a
        /// leftover Value is ignored once everything fits.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle CanvasRec = new Rectangle(0, 0, this.Width - vScrollBar1.Width, GetTotalHeight());
            Rectangle ViewRec = new Rectangle(0, 0, this.Width - vScrollBar1.Width, this.Height - HeaderHeight);
            if (vScrollBar1.Visible) ViewRec.Y = vScrollBar1.Value;
            Render(CanvasRec, ViewRec, e.Graphics);
        }

        /// <summary>
        /// Drawing order matters: hit box bands first, then connecting lines, then node boxes over
        /// the line ends. The header is drawn next and covers nodes scrolled up beneath it, and the
        /// legend comes last.
        /// </summary>
        private void Render(Rectangle CanvasRec, Rectangle ViewRec, Graphics g)
        {
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.HighQuality;

            // One column per stage. For the designer size, a canvas 685 pixels wide minus the
            // 200-pixel legend leaves 485, giving 121 pixels per column.
            int cols = 4;
            int ElementWidth = CanvasRec.Width - LegendWidth;
            int colWidth = ElementWidth / cols;
            RenderingTree t = new RenderingTree();

            int tempColIndex = 0;
            int tempColHeight;
            Rectangle tempCanvasRec, tempViewRec;
            // Next free canvas Y in each column; it keeps the columns' boxes aligned row by row.
            int[] ColHeight = new int[cols];

            SampleHitBoxes.Clear();

            // In the expanded views a parent is as tall as its leaf count in rows. Before a column
            // advances, every deeper column is lifted to the same Y, so children start level with
            // their parent. For example, a start node of height 2 occupies Y 0–96 in column 0,
            // then sets columns 1–3 to 0 and column 0 to 96.
            if (DisplayStyle == ViewStyle.Expanded || DisplayStyle == ViewStyle.ExpandedFullTree)
            {
                for (int i = 0; i < ResultsTable.Count; i++)
                {
                    tempColIndex = 0;
                    tempColHeight = ItemHeight * ResultsTable[i].GetHeight();
                    tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                    // Shrinking by ItemPadding on every side leaves a 6-pixel gap between
                    // neighbouring boxes.
                    tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                    //Make the starting node that has children at every level
                    RenderingNode m = new RenderingNode();
                    m.ElementRec = tempViewRec;
                    m.OverallTP = ResultsTable[i].SourceTP;
                    m.NodeLabel = ResultsTable[i].GetNodeLabel(WorkingProject);
                    m.NodeImage = ResultsTable[i].GetNodeImage();
                    m.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].GetQSName(), new List<TimePeriod>() { ResultsTable[i].OriginalTP }));
                    // Every result gets its own root node here, and only the hit boxes are merged
                    // by sample.
                    t.Nodes.Add(m);

                    //Add the hitbox for the sample.
                    if (SampleHitBoxes.Count == 0 || SampleHitBoxes[SampleHitBoxes.Count - 1].LBE != ResultsTable[i].SourceLBE)
                    {
                        //New Sample 
                        Rectangle SampleHitBoxCanvasRec = new Rectangle(tempCanvasRec.X, tempCanvasRec.Y, ElementWidth, tempCanvasRec.Height);
                        // The hit box starts at this row in column 0 and spans all four columns.
                        // When the next result has the same log book entry, it is stretched by
                        // that result's height instead, so neighbouring results of one sample form
                        // one band.
                        SourceSampleLogEntry s = new SourceSampleLogEntry(ResultsTable[i].SourceLBE, SampleHitBoxCanvasRec);
                        SampleHitBoxes.Add(s);
                    }
                    else
                    {
                        //Use the same sample as last one, so just update the size
                        SampleHitBoxes[SampleHitBoxes.Count - 1].LogBookEntryRec.Height += tempCanvasRec.Height;
                    }


                    //Update everything
                    for (int j = tempColIndex + 1; j < cols; j++)
                    {
                        // Aligns the deeper columns with this start node's top before column 0
                        // moves past it.
                        ColHeight[j] = ColHeight[tempColIndex];
                    }
                    ColHeight[tempColIndex] += tempColHeight;


                    //If the node has no children, just render an empty one and move on
                    if (ResultsTable[i].Children.Count <= 0)
                    {
                        // A start node without major signals gets a one-row terminal in column 1
                        // at the current aligned Y.
                        tempColIndex = 1;
                        tempColHeight = ItemHeight * 1;
                        tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                        tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                        RenderingNode terminal = new RenderingNode();
                        terminal.SetAsTerminalNode(tempViewRec, ResultsTable[i]);
                        m.Children.Add(terminal);
                    }
                    else
                    {
                        for (int j = 0; j < ResultsTable[i].Children.Count; j++)
                        {
                            tempColIndex = 1;
                            // Each major signal is as tall as its own leaf count, and the sum of
                            // these equals the parent's height from GetHeight.
                            tempColHeight = ItemHeight * ResultsTable[i].Children[j].GetHeight();
                            tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                            tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                            RenderingNode m2 = new RenderingNode();
                            m2.ElementRec = tempViewRec;
                            m2.OverallTP = ResultsTable[i].SourceTP;
                            m2.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].Children[j].GetQSName(), new List<TimePeriod>() { ResultsTable[i].Children[j].TP }));
                            m.Children.Add(m2);

                            #region Update Track
                            for (int k = tempColIndex + 1; k < cols; k++)
                            {
                                ColHeight[k] = ColHeight[tempColIndex];
                            }
                            ColHeight[tempColIndex] += tempColHeight;
                            #endregion



                            //If the node has no children, just render an empty one and move on
                            if (ResultsTable[i].Children[j].Children.Count <= 0)
                            {
                                // A major signal without compositions gets a one-row terminal in
                                // column 2.
                                tempColIndex = 2;
                                tempColHeight = ItemHeight * 1;
                                tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                                tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                                RenderingNode terminal = new RenderingNode();
                                terminal.SetAsTerminalNode(tempViewRec, ResultsTable[i]);
                                m2.Children.Add(terminal);
                            }
                            else
                            {
                                #region render children
                                for (int k = 0; k < ResultsTable[i].Children[j].Children.Count; k++)
                                {
                                    tempColIndex = 2;
                                    tempColHeight = ItemHeight * ResultsTable[i].Children[j].Children[k].GetHeight();
                                    tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                                    tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                                    RenderingNode m3 = new RenderingNode();
                                    m3.ElementRec = tempViewRec;
                                    m3.OverallTP = ResultsTable[i].SourceTP;
                                    m3.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].Children[j].Children[k].GetQSName(), new List<TimePeriod>() { ResultsTable[i].Children[j].Children[k].TP }));
                                    m2.Children.Add(m3);

                                    #region Update Track
                                    for (int l = tempColIndex + 1; l < cols; l++)
                                    {
                                        ColHeight[l] = ColHeight[tempColIndex];
                                    }
                                    ColHeight[tempColIndex] += tempColHeight;
                                    #endregion


                                    //If the node has no children, just render an empty one and move on
                                    if (ResultsTable[i].Children[j].Children[k].Children.Count <= 0)
                                    {
                                        // A composition without traces gets a one-row terminal in
                                        // column 3.
                                        tempColIndex = 3;
                                        tempColHeight = ItemHeight * 1;
                                        tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                                        tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                                        RenderingNode terminal = new RenderingNode();
                                        terminal.SetAsTerminalNode(tempViewRec, ResultsTable[i]);
                                        m3.Children.Add(terminal);
                                    }
                                    else
                                    {

                                        #region render children
                                        for (int l = 0; l < ResultsTable[i].Children[j].Children[k].Children.Count; l++)
                                        {
                                            tempColIndex = 3;
                                            tempColHeight = ItemHeight * ResultsTable[i].Children[j].Children[k].Children[l].GetHeight();
                                            tempCanvasRec = new Rectangle(colWidth * tempColIndex, ColHeight[tempColIndex], colWidth, tempColHeight);
                                            tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                                            RenderingNode m4 = new RenderingNode();
                                            m4.ElementRec = tempViewRec;
                                            m4.OverallTP = ResultsTable[i].SourceTP;
                                            m4.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].Children[j].Children[k].Children[l].GetQSName(), new List<TimePeriod>() { ResultsTable[i].Children[j].Children[k].Children[l].TP }));
                                            m3.Children.Add(m4);

                                            #region Update Track
                                            // Trace is the last column, so only its own track
                                            // advances.
                                            ColHeight[tempColIndex] += tempCanvasRec.Height;
                                            #endregion
                                        }
                                        #endregion
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            else if (DisplayStyle == ViewStyle.Collapsed)
            {
                // Y of the current row in Collapsed view. A new row starts only when the log book
                // entry differs from the previous result's. Within a row, each column holds at
                // most one node: the first result creates it and later results reuse Children[0],
                // adding their periods. Results A(QS1), A(QS2), B therefore give row 0 with two
                // pairs in its start node, and row 1 at Y 48.
                int BottomOfList = 0;
                for (int i = 0; i < ResultsTable.Count; i++)
                {
                    //Get each node levels rectangle
                    tempColIndex = 0;
                    tempColHeight = ItemHeight * 1;

                    bool MakeNewStartingNode = false;
                    if(SampleHitBoxes.Count == 0 || SampleHitBoxes[SampleHitBoxes.Count - 1].LBE != ResultsTable[i].SourceLBE )
                    {
                        MakeNewStartingNode = true;
                    }
                    RenderingNode m = null;
                    
                    if(MakeNewStartingNode)
                    {
                        // The first row stays at Y 0, and each later new sample moves down one
                        // ItemHeight.
                        if (t.Nodes.Count > 0) BottomOfList += tempColHeight;
                        tempCanvasRec = new Rectangle(colWidth * tempColIndex, BottomOfList, colWidth, tempColHeight);
                        tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);

                        //Make the starting node that has children at every level
                        m = new RenderingNode();
                        m.ElementRec = tempViewRec;
                        m.OverallTP = ResultsTable[i].SourceTP;
                        m.NodeLabel = ResultsTable[i].GetNodeLabel(WorkingProject);
                        m.NodeImage = ResultsTable[i].GetNodeImage();
                        t.Nodes.Add(m);

                        //Add the hitbox for the sample.
                        Rectangle SampleHitBoxCanvasRec = new Rectangle(tempCanvasRec.X, tempCanvasRec.Y, ElementWidth, tempCanvasRec.Height);
                        SourceSampleLogEntry s = new SourceSampleLogEntry(ResultsTable[i].SourceLBE, SampleHitBoxCanvasRec);
                        SampleHitBoxes.Add(s);
                    }
                    else
                    {
                        //If we are not using a new sample - use the sample we already put on the top row and update it.
                        m = t.Nodes[t.Nodes.Count - 1];
                    }
                    //Update everything - always needed
                    m.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].GetQSName(), new List<TimePeriod>() { ResultsTable[i].OriginalTP }));



                    // Collapsed rows get no terminal nodes, so a column with no results for the
                    // sample stays blank.
                    if (ResultsTable[i].Children.Count > 0)
                    {
                        for (int j = 0; j < ResultsTable[i].Children.Count; j++)
                        {
                            tempColIndex = 1;
                            tempColHeight = ItemHeight * 1;
                            RenderingNode m2 = null;
                            if(m.Children.Count == 0)
                            {
                                //Make a new Node
                                tempCanvasRec = new Rectangle(colWidth * tempColIndex, BottomOfList , colWidth, tempColHeight);
                                tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);
                                m2 = new RenderingNode();
                                m2.ElementRec = tempViewRec;
                                m2.OverallTP = ResultsTable[i].SourceTP;
                                m.Children.Add(m2);
                            }
                            else
                            {
                                //Use an Existing Node
                                m2 = m.Children[0];
                            }

                            //Update everything
                            m2.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].Children[j].GetQSName(), new List<TimePeriod>() { ResultsTable[i].Children[j].TP }));


                            if (ResultsTable[i].Children[j].Children.Count > 0)
                            {
                                #region render children
                                for (int k = 0; k < ResultsTable[i].Children[j].Children.Count; k++)
                                {
                                    tempColIndex = 2;
                                    tempColHeight = ItemHeight * 1;
                                    RenderingNode m3 = null;
                                    if (m2.Children.Count == 0)
                                    {
                                        //Make a new Node
                                        tempCanvasRec = new Rectangle(colWidth * tempColIndex, BottomOfList, colWidth, tempColHeight);
                                        tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);
                                        m3 = new RenderingNode();
                                        m3.ElementRec = tempViewRec;
                                        m3.OverallTP = ResultsTable[i].SourceTP;
                                        m2.Children.Add(m3);
                                    }
                                    else
                                    {
                                        //Use an Existing Node
                                        m3 = m2.Children[0];
                                    }

                                    //Update Everythign
                                    m3.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].Children[j].Children[k].GetQSName(), new List<TimePeriod>() { ResultsTable[i].Children[j].Children[k].TP }));

                                    if (ResultsTable[i].Children[j].Children[k].Children.Count > 0)
                                    {
                                        #region render children
                                        for (int l = 0; l < ResultsTable[i].Children[j].Children[k].Children.Count; l++)
                                        {
                                            tempColIndex = 3;
                                            tempColHeight = ItemHeight * 1;
                                            RenderingNode m4 = null;
                                            if (m3.Children.Count == 0)
                                            {
                                                //Make a new Node
                                                tempCanvasRec = new Rectangle(colWidth * tempColIndex, BottomOfList, colWidth, tempColHeight);
                                                tempViewRec = Rectangle.Inflate(tempCanvasRec, -ItemPadding, -ItemPadding);
                                                m4 = new RenderingNode();
                                                m4.ElementRec = tempViewRec;
                                                m4.OverallTP = ResultsTable[i].SourceTP;
                                                m3.Children.Add(m4);
                                            }
                                            else
                                            {
                                                //Use an Existing Node
                                                m4 = m3.Children[0];
                                            }

                                            //Update Everything
                                            m4.TimePeriods.Add(new Tuple<string, List<TimePeriod>>(ResultsTable[i].Children[j].Children[k].Children[l].GetQSName(), new List<TimePeriod>() { ResultsTable[i].Children[j].Children[k].Children[l].TP }));
                                        }
                                        #endregion
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }

            #region Draw the Sample Hitboxes

            // Bands alternate between the table row colour and white, starting with the row
            // colour. The selected sample uses the highlight shade, and a hovered band that is not
            // selected uses the selection shade, darkened on even bands.
            var isEven = true;
            foreach (var s in SampleHitBoxes)
            {
                Color BetweenColour = Color.White;
                if (isEven) BetweenColour = LookAndFeel.TableRow;
                Color SelectedColour = LookAndFeel.NewSelectionShade;
                if (isEven) SelectedColour = ColourHelper.Darken(LookAndFeel.NewSelectionShade);
                Color HilightSelectedColour = LookAndFeel.HiLightShade;
                if (isEven) HilightSelectedColour = LookAndFeel.HiLightShade;

                Color ClickableSampleHitboxColour = HilightSelectedColour;


                // The control-space rectangle is kept so that hover and click tests between paints
                // use exactly what was drawn.
                Rectangle rec = MapRecToControl(ViewRec, s.LogBookEntryRec);
                s.LastPaintedRec = rec;
                Color fillColor = Color.White;
                if (s.LBE == SelectedLogBookEntry)
                {
                    if (s.LastPaintedRec.Contains(CurrentMouseLocation))
                    {
                        fillColor = ClickableSampleHitboxColour;
                    }
                    else
                    {
                        fillColor = HilightSelectedColour;
                    }
                }
                else
                {
                    if (s.LastPaintedRec.Contains(CurrentMouseLocation)) fillColor = SelectedColour;
                    else fillColor = BetweenColour;
                }

                using (var b = new SolidBrush(fillColor))
                {
                    g.FillRectangle(b, rec);
                }
                isEven = !isEven;
            }
            #endregion

            RenderTreeLines(g, ViewRec, t);

            RenderTree(g, ViewRec, t);


            #region Draw Header
            // Drawn after the tree and starting 2 pixels outside the control, so it fully covers
            // boxes and lines scrolled beneath it.
            Rectangle headerRec = new Rectangle(-2, -2, ViewRec.Width + 2, HeaderHeight + 2);

            g.FillRectangle(Brushes.White, headerRec);

            // One heading per column, in column order, centred in its column.
            List<string> tracklabels = new List<string> { "Starting Sample", "Stage 1 (Major Elements Signal)", "Stage 2 (Major Elements Composition)", "Stage 3 (Inclusions by Trace Elements)" };
            for (int i = 0; i < tracklabels.Count; i++)
            {
                using (var f = new Font(this.Font, FontStyle.Bold))
                {
                    string s = tracklabels[i];
                    Size labelSize = Size.Round(g.MeasureString(s, f));
                    // Drops one character at a time and appends an ellipsis until the text fits
                    // within the column minus padding. Below two characters it stops and draws the
                    // last attempt even if it is still too wide.
                    int minLength = tracklabels[i].Length;
                    while (labelSize.Width > colWidth - ItemPadding * 2)
                    {
                        minLength--;
                        if (minLength <= 1)
                        {
                            break;
                        }
                        s = tracklabels[i].Substring(0, minLength) + "…";
                        labelSize = Size.Round(g.MeasureString(s, f));
                    }


                    int left = colWidth * i + colWidth / 2 - labelSize.Width / 2;
                    int top = HeaderHeight / 2 - labelSize.Height / 2;
                    Point p = new Point(left, top);
                    g.DrawString(s, f, Brushes.Black, p);
                }
            }
            // Separator between the header and the scrolled content.
            g.DrawLine(SystemPens.ControlDark, new Point(CanvasRec.Left, HeaderHeight), new Point(CanvasRec.Right, HeaderHeight));
            #endregion

            #region Draw the Legend
            // Each legend row is twice the font's text height, and the circle is that height less
            // 6 pixels, so it sits with a 3-pixel gap above and below.
            Size iconSize = Size.Round(g.MeasureString("Test Text", this.Font));
            int iconDiameter = iconSize.Height;
            int bh = iconDiameter * 2;
            int gap = 3;
            // Starts 6 pixels right of the stage columns and covers whatever a wide box drew into
            // the legend area.
            Rectangle LegendRect = new Rectangle(CanvasRec.Width - LegendWidth + gap * 2, HeaderHeight, LegendWidth - gap * 2, ViewRec.Height);
            g.FillRectangle(Brushes.White, LegendRect);

            int tempTop = LegendRect.Top + gap;

            foreach (var kvp in Legend)
            {
                // Entries with a blank name get no row.
                if (string.IsNullOrEmpty( kvp.Key) | string.IsNullOrWhiteSpace(kvp.Key) )continue;

                string label = kvp.Key;
                Color c = kvp.Value.ToNativeObject();

                int colorCircleDiameter = bh - gap*2;
                using (SolidBrush b = new SolidBrush(c))
                {
                    Point circletopleft = new Point(LegendRect.Left, tempTop + bh/2 - colorCircleDiameter/2);
                    Rectangle colorCircleRec = new Rectangle(circletopleft, new Size(colorCircleDiameter, colorCircleDiameter));
                    g.FillEllipse(b, colorCircleRec);
                    g.DrawEllipse(Pens.Black, colorCircleRec);
                }

                Point labeltopLeft = new Point(LegendRect.Left + colorCircleDiameter + gap, tempTop + bh / 2 -iconDiameter/2);
                int maxLabelWidth = LegendRect.Right - gap - labeltopLeft.X;
                int potentialMaxStringLength = label.Length;
                SizeF labelSize = g.MeasureString(label, this.Font);

                // Shortens by three characters per step with an ellipsis. At two characters or
                // fewer the label is dropped and only the circle is drawn.
                while (labelSize.Width > maxLabelWidth)
                {
                    potentialMaxStringLength -= 3;
                    if (potentialMaxStringLength <= 2) { label = ""; break; }
                    label = kvp.Key.Substring(0, potentialMaxStringLength) + "…";
                    labelSize = g.MeasureString(label, this.Font);
                }


                g.DrawString(label, this.Font, Brushes.Black, labeltopLeft);



                tempTop += bh + gap;

                // Stops once another row would pass the bottom of the view. Returning ends Render,
                // which is safe because the legend is the last thing drawn.
                if (tempTop > LegendRect.Bottom - bh) return;
            }
            #endregion 
        }


        /// <summary>
        /// Runs before RenderTree so that node boxes are painted over the line ends.
        /// </summary>
        private void RenderTreeLines(Graphics g, Rectangle ViewRec, RenderingTree Tree)
        {
            if (Tree == null) return;

            foreach (var n in Tree.Nodes)
            {
                RenderNodeLines(g, ViewRec, n);
            }
        }

        /// <summary>
        /// Draws depth-first, from the parent's right connection point to each child's left one,
        /// both mapped from canvas to control coordinates.
        /// </summary>
        private void RenderNodeLines(Graphics g, Rectangle ViewRec, RenderingNode aNode)
        {
            if (aNode.Children == null) return;
            foreach (var n in aNode.Children)
            {
                Point p1 = MapPointToControl(ViewRec, aNode.GetNodeP2(ItemHeight, ItemPadding));
                Point p2 = MapPointToControl(ViewRec, n.GetNodeP1(ItemHeight, ItemPadding));

                g.DrawLine(Pens.Black, p1, p2);
                RenderNodeLines(g, ViewRec, n);
            }
        }

        private void RenderTree(Graphics g, Rectangle ViewRec, RenderingTree Tree)
        {
            if (Tree == null) return;

            foreach (var n in Tree.Nodes)
            {
                RenderNode(g, ViewRec, n);
            }
        }

        /// <summary>
        /// Fills and outlines the box from GetRenderRec, then lays out content inside a second
        /// ItemPadding inset. Image and label go on the top line and the time bar below them; when
        /// there is neither image nor label, the bar takes the whole inner area. Children are then
        /// drawn recursively, after their parent.
        /// </summary>
        private void RenderNode(Graphics g, Rectangle ViewRec, RenderingNode aNode)
        {
            Rectangle elementRec = MapRecToControl(ViewRec, aNode.GetRenderRec(ItemHeight, ItemPadding));
            Rectangle RenderRec = Rectangle.Inflate(elementRec, -ItemPadding, -ItemPadding);
            using (SolidBrush b = new SolidBrush(aNode.NodeBackColor))
            {
                g.FillRectangle(b, elementRec);
            }
            g.DrawRectangle(Pens.Black, elementRec);

            Rectangle componentStripeRec = Rectangle.Empty;

            bool TheresSomethingToIncludeInTimebar = (aNode.OverallTP != null);
            if (aNode.HasImageOrLabel)
            {
                List<int> heights = new List<int>();
                if (aNode.HasImage) heights.Add(aNode.NodeImage.Height);
                if (aNode.HasLabel)
                {
                    var s = g.MeasureString(aNode.NodeLabel, this.Font);
                    heights.Add((int)s.Height);
                }
                // HasImageOrLabel guarantees at least one height in the list, so Max always has a
                // value.
                int ImageAndLabelHeight = heights.Max();

                // For the default 36-pixel box the inner area is 24 pixels high; a 13-pixel label
                // leaves 24 - 13 - 6 = 5 pixels for the bar. A zero or negative result leaves an
                // empty bar rectangle.
                int barheight = RenderRec.Height - ImageAndLabelHeight - ItemPadding;
                if (barheight > 0)
                {
                    componentStripeRec = new Rectangle(RenderRec.X, RenderRec.Y + ImageAndLabelHeight + ItemPadding, RenderRec.Width, barheight);
                }
                else
                {
                    componentStripeRec = Rectangle.Empty;
                }

                int tempCurrLeftPos = RenderRec.X;
                int ImageAndLabelMiddle = RenderRec.Y + ImageAndLabelHeight / 2;
                // Without a time bar, the image and label are centred on the whole inner height
                // instead of the top line.
                if (TheresSomethingToIncludeInTimebar == false) ImageAndLabelMiddle = RenderRec.Y + RenderRec.Height / 2;

                if (aNode.HasImage)
                {
                    Point p = new Point(tempCurrLeftPos, ImageAndLabelMiddle - aNode.NodeImage.Height / 2); //center vertically
                    g.DrawImage(aNode.NodeImage, p);
                    tempCurrLeftPos += aNode.NodeImage.Width + ItemPadding;
                }
                if (aNode.HasLabel)
                {
                    string s = aNode.NodeLabel;
                    int potentialMaxStringLength = aNode.NodeLabel.Length;
                    SizeF TextSize = g.MeasureString(s, this.Font);
                    // Shortens by three characters per step until the text fits between the
                    // current left position and the right edge, or blanks it at two characters or
                    // fewer.
                    while (TextSize.Width > RenderRec.Right - tempCurrLeftPos)
                    {
                        potentialMaxStringLength -= 3;
                        if (potentialMaxStringLength <= 2) { s = ""; break; }
                        s = aNode.NodeLabel.Substring(0, potentialMaxStringLength) + "…";
                        TextSize = g.MeasureString(s, this.Font);
                    }

                    Point p = new Point(tempCurrLeftPos, ImageAndLabelMiddle - (int)(TextSize.Height / 2)); //center vertically
                    g.DrawString(s, this.Font, Brushes.Black, p);
                    tempCurrLeftPos += (int)TextSize.Width + ItemPadding;
                }


            }
            else
            {
                componentStripeRec = RenderRec;
            }


            // Nodes whose OverallTP is null, such as terminals and start nodes built without debug
            // records, show no bar.
            if(TheresSomethingToIncludeInTimebar)
            {
                #region Draw Colored Segments for each time period
                foreach (var tpsorted in aNode.TimePeriods)
                {
                    Color TPColour = SystemColors.ControlLight;
                    // A setup name with no legend entry, including the empty name returned for a
                    // null QS, is drawn in ControlLight.
                    if (Legend.ContainsKey(tpsorted.Item1)) TPColour = Legend[tpsorted.Item1].ToNativeObject();

                    using (SolidBrush b = new SolidBrush(TPColour))
                    {
                        foreach (TimePeriod tp in tpsorted.Item2)
                        {
                            // Converts the period's start and end times into pixel positions along
                            // the bar's width.
                            int tempBarStartX = MapTimeToTimeBar(aNode.OverallTP, componentStripeRec, tp.StartTime);
                            int tempBarEndX = MapTimeToTimeBar(aNode.OverallTP, componentStripeRec, tp.EndTime);
                            Rectangle tempRec = new Rectangle(tempBarStartX, componentStripeRec.Top, tempBarEndX - tempBarStartX, componentStripeRec.Height);

                            //Outline it
                            g.DrawLine(Pens.Black, new Point(tempRec.Left, tempRec.Top), new Point(tempRec.Left, tempRec.Bottom));
                            g.DrawLine(Pens.Black, new Point(tempRec.Right, tempRec.Top), new Point(tempRec.Right, tempRec.Bottom));

                            //Fill it with the colour
                            g.FillRectangle(b, tempRec);
                        }
                    }
                }
                // Outline drawn after the segments so the bar border stays visible.
                g.DrawRectangle(Pens.Black, componentStripeRec);
                #endregion
            }

            #region Children
            // Children are drawn after their parent, recursively.
            if (aNode.Children == null) return;

            foreach (var c in aNode.Children)
            {
                RenderNode(g, ViewRec, c);
            }
            #endregion
        }

        /// <summary>
        /// Maps time linearly onto the bar. With OverallTP starting at 0 and spanning 200, and a
        /// bar at X 100 that is 400 wide, the scale is 2 pixels per unit, so time 50 lands at 100 +
        /// 50 * 2 = 200. Times before the start map left of the bar.
        /// </summary>
        private int MapTimeToTimeBar(TimePeriod OverallTP, Rectangle TimeBarRec, double TimePoint)
        {
            double ppn = TimeBarRec.Width / OverallTP.TotalTimeSpan;
            return TimeBarRec.X + (int)((TimePoint - OverallTP.StartTime) * ppn);
        }

        #endregion

        #region Events

        /// <summary>
        /// OnPaint reads the new Value, so a repaint is all that scrolling needs.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Checks against the rectangles from the last paint and returns the first band containing
        /// the pointer, or null when it is over none.
        /// </summary>
        public SourceSampleLogEntry GetHitboxThatMouseIsOver()
        {
            foreach (var s in SampleHitBoxes)
            {
                if (s.LastPaintedRec.Contains(CurrentMouseLocation)) return s;
            }
            return null;
        }

        /// <summary>
        /// Moves up by a quarter of a page and clamps, because assigning a Value outside
        /// Minimum..Maximum makes the scroll bar throw. A 350-pixel page moves up 87 pixels.
        /// </summary>
        private void ScrollUp()
        {
            int val = vScrollBar1.Value - vScrollBar1.LargeChange / 4;
            if (val < vScrollBar1.Minimum) val = vScrollBar1.Minimum;
            if (val > vScrollBar1.Maximum) val = vScrollBar1.Maximum;

            vScrollBar1.Value = val;
            this.Invalidate();

        }
        /// <summary>
        /// Moves down by a third of a page, e.g. 116 pixels for a 350-pixel page, clamped the same
        /// way.
        /// </summary>
        private void ScrollDown()
        {
            int val = vScrollBar1.Value + vScrollBar1.LargeChange / 3;
            if (val < vScrollBar1.Minimum) val = vScrollBar1.Minimum;
            if (val > vScrollBar1.Maximum) val = vScrollBar1.Maximum;

            vScrollBar1.Value = val;
            this.Invalidate();
        }

        /// <summary>
        /// Only the sign of the wheel delta counts, so each notch scrolls one fixed step.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0) ScrollUp();
            else if (e.Delta < 0) ScrollDown();
        }

        /// <summary>
        /// The location is stored first because GetHitboxThatMouseIsOver and the next Render both
        /// read it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            CurrentMouseLocation = e.Location;
            SourceSampleLogEntry HitBoxMouseIsOver = GetHitboxThatMouseIsOver();
            if (HitBoxMouseIsOver != LastHitBoxMouseIsOver)
            {
                LastHitBoxMouseIsOver = HitBoxMouseIsOver;
                this.Invalidate();
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Selects the band under the pointer, or clears the selection when there is none. A band
        /// whose LBE is null also leaves nothing selected. For a real entry it also records the
        /// entry's log book index and the index of the first analysis entry whose total integration
        /// span lies inside the sample's span, and stops at that first match.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            SourceSampleLogEntry HitBoxMouseIsOver = GetHitboxThatMouseIsOver();
            if (HitBoxMouseIsOver != null)
            {
                SelectedLogBookEntry = HitBoxMouseIsOver.LBE;
                if (SelectedLogBookEntry != null)
                {
                    // IndexOf returns -1 when the entry is not in the log.
                    WorkingProject.LogBookLedger.LastViewedLogBookSampleIndex = WorkingProject.LogBookLedger.Log.IndexOf(SelectedLogBookEntry);


                    // set a default time period
                    for (int t = 0; t < WorkingProject.AnalysisLog.AnalysisList.Count; t++)
                    {
                        if (SelectedLogBookEntry.SampleSpan.Contains(WorkingProject.AnalysisLog.AnalysisList[t].GetTotalIntegrationSpan()))
                        {
                            WorkingProject.AnalysisLog.LastViewedAnalysisLogIndex = t;
                            break;
                        }
                    }
                }
            }
            else SelectedLogBookEntry = null;
            OnWasEdited();
            base.OnClick(e);
        }


        /// <summary>
        /// Escape clears the selection, and Page Up and Page Down (Prior and Next) scroll. Up and
        /// Down step through the log book's own order, not the display order. With nothing
        /// selected, Up picks the last entry and Down the first; at either end the key is passed on
        /// to the base class. The arrow keys do not update the last-viewed indices the way a click
        /// does.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                SelectedLogBookEntry = null;
                OnWasEdited();
                return true;
            }
            if (keyData == Keys.Prior)
            {
                ScrollUp();
                return true;
            }
            else if (keyData == Keys.Next)
            {
                ScrollDown();
                return true;
            }

            // Arrow-key selection needs a project with at least one log book entry.
            if (WorkingProject != null && WorkingProject.LogBookLedger.Log.Count > 0)
            {
                if (keyData == Keys.Up)
                {
                    if (SelectedLogBookEntry == null)
                    {
                        SelectedLogBookEntry = WorkingProject.LogBookLedger.Log[WorkingProject.LogBookLedger.Log.Count - 1];
                        OnWasEdited();
                        return true;
                    }
                    else
                    {
                        if (SelectedLogBookEntry != WorkingProject.LogBookLedger.Log[0])
                        {
                            int index = WorkingProject.LogBookLedger.Log.IndexOf(SelectedLogBookEntry);
                            index--;
                            SelectedLogBookEntry = WorkingProject.LogBookLedger.Log[index];
                            OnWasEdited();
                            return true;
                        }
                    }
                }
                if (keyData == Keys.Down)
                {
                    if (SelectedLogBookEntry == null)
                    {
                        SelectedLogBookEntry = WorkingProject.LogBookLedger.Log[0];
                        OnWasEdited();
                        return true;
                    }
                    else
                    {
                        if (SelectedLogBookEntry != WorkingProject.LogBookLedger.Log[WorkingProject.LogBookLedger.Log.Count - 1])
                        {
                            int index = WorkingProject.LogBookLedger.Log.IndexOf(SelectedLogBookEntry);
                            index++;
                            SelectedLogBookEntry = WorkingProject.LogBookLedger.Log[index];
                            OnWasEdited();
                            return true;
                        }
                    }
                }

            }
            return base.ProcessDialogKey(keyData);
        }



        /// <summary>
        /// Converts from canvas to control coordinates by subtracting the view origin and adding
        /// the header height. Canvas Y 500 with the view at Y 400 lands at 32 + 100 = 132.
        /// </summary>
        Point MapPointToControl(Rectangle ViewRec, Point P)
        {
            return new Point(P.X - ViewRec.X, HeaderHeight + (P.Y - ViewRec.Y));
        }

        /// <summary>
        /// Maps the top-left and bottom-right corners separately and rebuilds the rectangle from
        /// them, which keeps its width and height.
        /// </summary>
        Rectangle MapRecToControl(Rectangle ViewRec, Rectangle Rec)
        {
            Point p1 = MapPointToControl(ViewRec, Rec.Location);
            Point p2 = MapPointToControl(ViewRec, new Point(Rec.Location.X + Rec.Width, Rec.Location.Y + Rec.Height));
            return new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
        }


        #endregion
    }
}
