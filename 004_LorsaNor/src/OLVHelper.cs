/*
 * Saves, restores and auto-fits the column layout of ObjectListView tables. OLVColumnState records
 * one column's width and visibility under a string key. OLVTableState holds those entries and is
 * the type XmlSerializer writes to bytes and reads back. OLVTableHelper.Save and Restore convert
 * between a live list and those bytes. While Restore or FitToContent run, the list is hidden under
 * a "Please Wait..." label that is removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BrightIdeasSoftware;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using LorsaNor.Controls;

namespace LorsaNor
{
    namespace Helpers
    {
        [Serializable]
        public class OLVColumnState
        {

            /// <summary>
            /// These public fields are what XmlSerializer writes. The width and visibility defaults
            /// remain when a saved entry lacks those elements.
            /// </summary>
            public string ColumnID = "";
            public int ColumnWidth = 60;
            public bool ColumnVisible = true;

            /// <summary>
            /// Parameterless constructor that XmlSerializer needs when Restore reads the state
            /// back.
            /// </summary>
            public OLVColumnState() { }

            public OLVColumnState(OLVColumn col)
            {
                ColumnID = CreateColumnIdentifier(col);
                Update(col);
            }

            public void Update(OLVColumn col)
            {
                ColumnWidth = col.Width;
                ColumnVisible = col.IsVisible;
            }

            public bool Matches(OLVColumn col)
            {
                // A column that yields an empty key never matches. A saved entry for it is
                // therefore never applied, and each Update adds a new entry for it.
                string id = CreateColumnIdentifier(col);
                if (String.IsNullOrEmpty(id))
                    return false;
                else
                    return (id == ColumnID);
            }

            private string CreateColumnIdentifier(OLVColumn col)
            {

                // Uses the first non-empty value of Name, AspectName and Text, then a non-negative
                // Index or DisplayIndex. For example, a column with no Name and AspectName "Mass"
                // gives "ASPECT_Mass". The prefix keeps a Name and an AspectName with the same
                // text from colliding.
                if (!String.IsNullOrEmpty(col.Name))
                    return "NAME_" + col.Name;
                else if (!String.IsNullOrEmpty(col.AspectName))
                    return "ASPECT_" + col.AspectName;
                else if (!String.IsNullOrEmpty(col.Text))
                    return "TEXT_" + col.Text;
                else if (col.Index >= 0)
                    return "INDEX_" + col.Index.ToString();
                else if (col.DisplayIndex >= 0)
                    return "DISPLAYINDEX_" + col.DisplayIndex.ToString();
                else
                    return "";
            }

            public bool Apply(OLVColumn aCol)
            {
                if (!Matches(aCol))
                    return false;

                // Width and visibility are tried separately, so a failure setting one does not
                // stop the other. A setter that throws leaves bChanged as it was.
                bool bChanged = false;
                if (aCol.Width != ColumnWidth)
                {
                    try
                    {
                        // Clamps the saved width to the column's limits when those limits are
                        // positive. Saved 20 with MinimumWidth 40 and current width 60 sets 40;
                        // saved 300 with MaximumWidth 200 sets 200.
                        if ((aCol.MinimumWidth > 0) && (ColumnWidth < aCol.MinimumWidth) && (aCol.Width != aCol.MinimumWidth))
                        {
                            aCol.Width = aCol.MinimumWidth;
                            bChanged = true;
                        }
                        else if ((aCol.MaximumWidth > 0) && (ColumnWidth > aCol.MaximumWidth) && (aCol.Width != aCol.MaximumWidth))
                        {
                            aCol.Width = aCol.MaximumWidth;
                            bChanged = true;
                        }
                        else
                        {
                            aCol.Width = ColumnWidth;
                            bChanged = true;
                        }
                    }
                    catch { }
                }
                if (aCol.IsVisible != ColumnVisible)
                {
                    try
                    {
                        aCol.IsVisible = ColumnVisible;
                        bChanged = true;
                    }
                    catch { }
                }

                return bChanged;
            }

        }

        [Serializable]
        public class OLVTableState
        {
            public List<OLVColumnState> Columns = new List<OLVColumnState>();

            public OLVTableState() { }

            public OLVTableState(ObjectListView OLV)
            {
                Columns = new List<OLVColumnState>();
                Update(OLV);
            }

            public void Update(ObjectListView OLV)
            {
                // Starts from an empty list, so entries for columns no longer in AllColumns are
                // dropped. Two columns with the same key share one entry, and the later column's
                // values overwrite it.
                Columns = new List<OLVColumnState>();
                foreach (OLVColumn col in OLV.AllColumns)
                {
                    var aState = GetState(col);
                    if (aState == null)
                        Columns.Add(new OLVColumnState(col));
                    else
                        aState.Update(col);
                }
            }

            public bool Apply(ObjectListView OLV)
            {
                bool bChanged = false;

                // AllColumns includes hidden columns, so a column saved as hidden can be made
                // visible again here.
                foreach (OLVColumn aCol in OLV.AllColumns)
                {
                    OLVColumnState state = GetState(aCol);
                    if (state != null)
                    {
                        var b = state.Apply(aCol);
                        bChanged |= b;
                    }
                }

                // RebuildColumns runs once, after all columns are set, and only when some column
                // actually changed.
                if (bChanged)
                    OLV.RebuildColumns();

                return bChanged;
            }

            public OLVColumnState GetState(OLVColumn aCol)
            {
                // Linear search that returns the first entry whose key matches, or null.
                foreach (OLVColumnState state in this.Columns)
                {
                    if (state.Matches(aCol))
                        return state;
                }
                return null;
            }

        }

        public static class OLVTableHelper
        {

            private static Control CoverOLV(ObjectListView OLV)
            {
                // Hides the list and places a CoveringLabel over it. Refresh paints the label
                // immediately instead of waiting for a later paint message.
                OLV.Visible = false;
                CoveringLabel TheCover = new CoveringLabel();
                TheCover.Cover(OLV, "Please Wait...");
                TheCover.Refresh();
                return TheCover;
            }
            private static void UnCoverOLV(ObjectListView OLV, Control CoveringControl)
            {
                //Remove the lock screen
                CoveringLabel L = CoveringControl as CoveringLabel;
                // Expects the control returned by CoverOLV. After uncovering, the label is
                // disposed and the list is shown again.
                L.UnCover();
                L.Dispose();

                OLV.Visible = true;
            }

            public static bool FitToContent(ObjectListView OLV)
            {
                //Lock the OLV
                Control CoveringControl = CoverOLV(OLV);


                bool bChanged = false;
                using (System.Drawing.Graphics g = OLV.CreateGraphics())
                {
                    foreach (OLVColumn col in OLV.AllColumns)
                    {
                        if (col.IsVisible)
                        {
                            // The desired width is the widest rendered cell string, rounded up:
                            // strings measuring 41.3 px and 73.2 px give 74. With no objects it
                            // stays 0, so the result is just padding plus margin, then clamped.
                            int desired = 0;
                            foreach (var m in OLV.Objects)
                            {
                                string theString = col.GetStringValue(m);
                                int length = (int)System.Math.Ceiling(g.MeasureString(theString, OLV.Font).Width);
                                if (length > desired)
                                    desired = length;
                            }

                            // Column padding takes precedence over the list's padding. Only Left
                            // and Width of the padding rectangle are added, so Left 2 and Width 4
                            // add 6.
                            if (col.CellPadding.HasValue)
                            {
                                Rectangle cp = col.CellPadding.Value;
                                desired += cp.Left + cp.Width;
                            }
                            else if (OLV.CellPadding.HasValue)
                            {
                                Rectangle cp = OLV.CellPadding.Value;
                                desired += cp.Left + cp.Width;
                            }

                            // Allow 10px margin
                            desired += 10;

                            // Example: 74 + 6 + 10 = 90, which becomes 80 with MaximumWidth 80 or
                            // 100 with MinimumWidth 100.
                            if ((col.MinimumWidth > 0) && (desired < col.MinimumWidth))
                                desired = col.MinimumWidth;
                            else if ((col.MaximumWidth > 0) && (desired > col.MaximumWidth))
                                desired = col.MaximumWidth;

                            if (col.Width != desired)
                            {
                                try
                                {
                                    if ((col.MinimumWidth > 0) && (desired < col.MinimumWidth) && (col.Width != col.MinimumWidth))
                                    {
                                        col.Width = col.MinimumWidth;
                                        bChanged = true;
                                    }
                                    else if ((col.MaximumWidth > 0) && (desired > col.MaximumWidth) && (col.Width != col.MaximumWidth))
                                    {
                                        col.Width = col.MaximumWidth;
                                        bChanged = true;
                                    }
                                    else
                                    {
                                        col.Width = desired;
                                        bChanged = true;
                                    }
                                }
                                catch { }
                            }

                        }
                    } //END foreach OLVColumn

                    // Columns are rebuilt once, and only if some width was actually set.
                    if (bChanged)
                        OLV.RebuildColumns();
                } //END using Graphics

                //Un-lock the OLV
                UnCoverOLV(OLV, CoveringControl);

                return bChanged;
            }

            public static void Restore(ObjectListView OLV, byte[] State)
            {
                // A null list or null bytes return before the cover is put up, so there is nothing
                // to undo.
                if (OLV == null)
                    return;

                if (State == null)
                    return;

                Control CoveringControl = CoverOLV(OLV);

                try
                {
                    OLVTableState aState = null;
                    using (var ms = new MemoryStream(State))
                    {
                        // Uses the same serializer type as Save, so bytes from Save read back into
                        // an OLVTableState. Any exception during deserialization or Apply is
                        // swallowed, and the cover is still removed afterwards.
                        XmlSerializer ser = XmlSerializer.FromTypes(new[] { typeof(OLVTableState) })[0];
                        aState = ser.Deserialize(ms) as OLVTableState;
                    }

                    if (aState != null)
                        aState.Apply(OLV);
                }
                catch { }
                UnCoverOLV(OLV, CoveringControl);
            }

            public static byte[] Save(ObjectListView OLV)
            {
                // Returns null for a null list or on any serialization failure, so callers must
                // accept a null result. Restore ignores null.
                if (OLV == null)
                    return null;

                try
                {
                    var state = new OLVTableState(OLV);
                    XmlSerializer ser = XmlSerializer.FromTypes(new[] { typeof(OLVTableState) })[0];
                    using (var ms = new MemoryStream())
                    {
                        ser.Serialize(ms, state);
                        return ms.ToArray();
                    }
                }
                catch
                {
                    return null;
                }
            }

            public static void ConfigureOLVOverride(ObjectListView OLV)
            {
                // Applies the shared table look: owner drawing, an unthemed header, alternating
                // rows and a translucent, rounded selection border in LookAndFeel colours. Column
                // reordering and cell editing settings are fixed here too.
                OLV.OwnerDraw = true;
                OLV.HeaderUsesThemes = false;
                OLV.UseOverlays = false;
                OLV.UseAlternatingBackColors = true;
                OLV.AlternateRowBackColor = LookAndFeel.TableRow;

                OLV.UseTranslucentSelection = true;

                RowBorderDecoration Deco = new RowBorderDecoration();
                Deco.BorderPen = new Pen(LookAndFeel.HiLightShade, 1.0F);
                Deco.FillBrush = new SolidBrush(LookAndFeel.HiLightShadeOverlayLight);
                Deco.BoundsPadding = new Size(0, 0);
                Deco.CornerRounding = 3.0F;
                OLV.SelectedRowDecoration = Deco;

                OLV.AllowColumnReorder = false;
                OLV.CellEditUseWholeCell = true;
            }

        }
    }
}
