/*
 * Drives the isotope colour table and the mass list through raised mouse events, and checks that
 * the colour picked for a mass lands in the plotting parameters of the profile or project the
 * control was initialised with. The answers to the dialogs use the helpers from DialogTests.
 * WhenShown is armed before the press that opens a modal picker, because that press returns only
 * once the picker closes. The mass list's picker is a child control rather than a form, so it is
 * answered directly after the double click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Misc;
using LorsaNor;
using LorsaNor.Imaging;
using LorsaNor.SettingsAndOptions;
using Xunit;
using static LADR.Tests.DialogTests;

namespace LADR.Tests
{
    /// <summary>
    /// The colour table and mass list, where colours are picked for masses in place or in a
    /// dialog.
    /// </summary>
    public class ColourTableDialogTests
    {
        public ColourTableDialogTests()
        {
            // Reads the configuration once per process; later tests find SystemConfig already set.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        [Fact]
        public void IsotopeAddedInTheColourTableTakesTheElementAndColourPicked()
        {
            Profile Prof = new Profile();
            using (Form Host = new Form { ClientSize = new Size(500, 400) })
            {
                IsotopeColours Table = new IsotopeColours { Dock = DockStyle.Fill };
                Host.Controls.Add(Table);
                Host.Show();
                // The only target is the profile, so picks are written to Prof, which the
                // assertions read.
                Table.InitControl(Prof, new Project(), new List<GlobalTarget> { GlobalTarget.Profile });
                // Refresh paints at once, so the entries are already placed when ColourButtons is
                // read.
                Table.Refresh();

                // The table's entries are placed when it is drawn; the first is mass 1's Add.
                var Entries = UI.Field<IEnumerable>(Table, "ColourButtons");
                // The Add entry for mass 1 is the one that will become H1 once "H" is typed.
                var Add = Entries.Cast<IsotopeColours.MassColourControl>().First(E => E.IsAddButton() && E.TargetA == 1);
                // Clicking inside both the entry's bounds and its table cell keeps the point on
                // the visible part of that entry.
                Rectangle Area = Rectangle.Intersect(Add.ControlBounds, Add.TableCellBounds);
                Point Centre = new Point(Area.Left + Area.Width / 2, Area.Top + Area.Height / 2);

                Colour Picked = new Colour(255, 10, 220, 30);
                // The element box is the only text box whose grandparent is the form; the text
                // boxes inside the picker sit deeper.
                WhenShown<MassColourPickerForm>(F =>
                {
                    AllControls(F).OfType<TextBox>().Single(T => T.Parent.Parent == F).Text = "H";
                    AllControls(F).OfType<ColourPicker>().Single().WorkingColourRGB = Picked.Clone();
                    Click(F, "OK");
                });
                // The pointer is moved onto the entry before the press, as a real click would do;
                // the press opens the picker, and it returns after WhenShown has clicked OK.
                Raise(Table, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, Centre.X, Centre.Y, 0));
                Raise(Table, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, Centre.X, Centre.Y, 0));

                Isotope H1 = new Isotope(ElementSymbol.H, 1);
                Assert.Contains(H1, Prof.MassPlottingParams.GetDefinedMasses(1));
                Assert.Equal(Picked, Prof.MassPlottingParams.GetPlotProperties(H1).DisplayColour);
            }
        }

        [Fact]
        public void ColourPickedInTheMassListBecomesTheMassColour()
        {
            Isotope Si29 = new Isotope(ElementSymbol.Si, 29);
            Project Proj = new Project();
            Proj.ProjectData.Masses.Add(new DataList(Si29));
            using (Form Host = new Form { ClientSize = new Size(500, 300) })
            {
                MassList List = new MassList { Dock = DockStyle.Fill };
                Host.Controls.Add(List);
                Host.Show();
                List.InitControl(new Profile(), Proj);

                // A double click on the mass's colour cell opens the picker in the list.
                ObjectListView OLV = AllControls(List).OfType<ObjectListView>().Single();
                OLVListItem Row = (OLVListItem)OLV.Items[0];
                // The colour cell is the one under the "Mass" column header.
                int Column = OLV.Columns.Cast<ColumnHeader>().First(C => C.Text == "Mass").Index;
                // For column 0, SubItems[0].Bounds spans the whole row, so that cell is built from
                // the row's position and the first column's width.
                Rectangle Cell = Column > 0 ? Row.SubItems[Column].Bounds : new Rectangle(Row.Bounds.X, Row.Bounds.Y, OLV.Columns[0].Width, Row.Bounds.Height);
                Point Centre = new Point(Cell.Left + Cell.Width / 2, Cell.Top + Cell.Height / 2);
                Raise(OLV, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, Centre.X, Centre.Y, 0));

                // The double click opens the picker inside the list itself, so exactly one picker
                // control is expected.
                ColourPickerControl Picker = AllControls(OLV).OfType<ColourPickerControl>().Single();
                Colour Picked = new Colour(255, 90, 0, 200);
                AllControls(Picker).OfType<ColourPicker>().Single().WorkingColourRGB = Picked.Clone();
                Click(Picker, "OK");

                // The list was initialised with Proj, so the colour must land in the project's
                // parameters and not the profile's.
                Assert.Equal(Picked, Proj.MassPlottingParams.GetPlotProperties(Si29).DisplayColour);
            }
        }
    }
}
