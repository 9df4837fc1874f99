/*
 * Checks that the choice made in a mass selection, colour picker or colour adder dialog reaches
 * the option, colour map node or profile of the control that opened the dialog. Each dialog is
 * opened by a click that does not return until the dialog closes. WhenShown therefore arms a
 * polling timer first, and the timer answers the dialog from inside its modal loop. AllControls,
 * Click and Raise find and drive controls, and ColourTableDialogTests uses them as well.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Misc;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Imaging;
using LorsaNor.SettingsAndOptions;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// Dialogs that hand a choice back to the control that opened them, each driven through that
    /// control: the dialog is answered while the caller's modal loop runs.
    /// </summary>
    public class DialogTests
    {
        public DialogTests()
        {
            // Colour tables fall back on the program's default colours.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        /// <summary>
        /// Runs Answer on the first visible dialog of type T; the timer ticks inside ShowDialog.
        /// </summary>
        internal static void WhenShown<T>(Action<T> Answer) where T : Form
        {
            // A WinForms timer ticks on the UI thread's message loop, and that includes the nested
            // loop that ShowDialog runs.
            Timer Poll = new Timer { Interval = 50 };
            Poll.Tick += (s, e) =>
            {
                T Dialog = Application.OpenForms.OfType<T>().FirstOrDefault(F => F.Visible);
                // Until the dialog is visible, the tick does nothing and polling goes on every 50
                // ms.
                if (Dialog == null) return;
                // The timer is stopped before Answer runs, so the answer runs only once even while
                // Answer pumps messages.
                Poll.Stop();
                Poll.Dispose();
                Answer(Dialog);
            };
            Poll.Start();
        }

        internal static IEnumerable<Control> AllControls(Control Parent)
        {
            // Recurses depth first and yields each control before its children, so controls nested
            // in panels are found too.
            return Parent.Controls.Cast<Control>().SelectMany(C => new[] { C }.Concat(AllControls(C)));
        }

        internal static void Click(Control Parent, string ButtonText)
        {
            // First throws when no button has that text, so a renamed button fails the test at
            // once.
            AllControls(Parent).OfType<Button>().First(B => B.Text == ButtonText).PerformClick();
        }

        /// <summary>
        /// Raises a protected Control event method such as OnMouseMove.
        /// </summary>
        internal static void Raise(Control C, string Method, EventArgs e)
        {
            // The method is looked up on Control, but Invoke dispatches virtually, so any override
            // in the subclass still runs.
            typeof(Control).GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(C, new object[] { e });
        }

        [Fact]
        public void MassesChosenInTheDialogFillTheMassListOption()
        {
            Project P = new Project();
            foreach (int A in new[] { 29, 43, 57 })
            {
                // The three masses become Si29, Ca43 and Fe57.
                ElementSymbol E = A == 29 ? ElementSymbol.Si : A == 43 ? ElementSymbol.Ca : ElementSymbol.Fe;
                P.ProjectData.Masses.Add(new DataList(new Isotope(E, A)));
            }
            // The option starts with only Si29, and the dialog opens with that mass ticked.
            ModularOption Opt = new ModularOption { Name = "Masses", TypeOfOption = ModularOptionType.String, StringValue = "29Si" };
            var Look = new ModularOptionsPanel.ModularOptionAppearanceOptions("Masses", "Masses", ModularOptionsPanel.SpecialControlType.MassList) { NumMassesMin = 2, NumMassesMax = -1 };
            using (Form Host = new Form())
            {
                ModularOptionsPanel Panel = new ModularOptionsPanel();
                Host.Controls.Add(Panel);
                Panel.InitControl(P, new List<ModularOption> { Opt }, new List<ModularOptionsPanel.ModularOptionAppearanceOptions> { Look }, null, null);
                Host.Show();

                bool OKWithOneMass = true;
                WhenShown<MassSelectionForm>(F =>
                {
                    // The mass already in the option is ticked; two are needed.
                    OKWithOneMass = AllControls(F).OfType<Button>().First(B => B.Text == "OK").Enabled;
                    // The checkboxes are labelled with Isotope.ToString, so Fe57's box is found by
                    // that text.
                    AllControls(F).OfType<CheckBox>().First(C => C.Text == new Isotope(ElementSymbol.Fe, 57).ToString()).Checked = true;
                    Click(F, "OK");
                });
                // The button whose Tag is the option's text box opens the mass selection dialog.
                AllControls(Panel).OfType<Button>().First(B => B.Tag is TextBox).PerformClick();

                Assert.False(OKWithOneMass);
                // The option must then hold Si29 and Fe57 in the format that MassListToString
                // writes.
                Assert.Equal(IsotopeHelper.MassListToString(new List<Isotope> { new Isotope(ElementSymbol.Si, 29), new Isotope(ElementSymbol.Fe, 57) }), Opt.StringValue);
            }
        }

        [Fact]
        public void ColourPickedForANodeReplacesTheNodeColour()
        {
            ColourMap Map = ColourMapHelper.Greyscale();
            using (Form Host = new Form { ClientSize = new Size(600, 240) })
            {
                ColourMapEditor Editor = new ColourMapEditor { Dock = DockStyle.Fill };
                Host.Controls.Add(Editor);
                Host.Show();
                Editor.InitControl(Map);
                Editor.UpdateGUI();

                // The edit box above the first node.
                Point OnNode = Enumerable.Range(0, Editor.Width * Editor.Height).Select(i => new Point(i % Editor.Width, i / Editor.Width))
                    .First(Pt => Editor.PointWithinNodeEditHitbox(Pt, false)?.NodeIndex == 0);
                Colour Picked = new Colour(255, 200, 40, 10);
                WhenShown<ColourPickerForm>(F =>
                {
                    AllControls(F).OfType<ColourPicker>().Single().WorkingColourRGB = Picked.Clone();
                    Click(F, "OK");
                });
                // The move sets the pointer over the node first, because the double click event
                // carries no position.
                Raise(Editor, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, OnNode.X, OnNode.Y, 0));
                Raise(Editor, "OnDoubleClick", EventArgs.Empty);

                // The map passed to InitControl is changed in place, so its node 0 must now carry
                // the picked colour.
                Assert.Equal(Picked, Map.Nodes[0].Colour);
            }
        }

        [Fact]
        public void IsotopeAddedToAColourStripTakesTheElementAndColourPicked()
        {
            Profile Prof = new Profile();
            using (Form Host = new Form())
            {
                IsotopeColourStrip Strip = new IsotopeColourStrip { Height = 40, Dock = DockStyle.Top };
                Host.Controls.Add(Strip);
                // The strip is tied to the profile and to mass 56, so an added "Fe" becomes Fe56
                // in Prof.
                Strip.InitControl(Prof, null, GlobalTarget.Profile, 56);
                // CreateControls builds the strip's buttons, Add among them, before the form is
                // shown.
                Strip.CreateControls();
                Host.Show();

                Colour Picked = new Colour(255, 0, 128, 255);
                WhenShown<ColourPickerAdder>(F =>
                {
                    // The element box sits in a panel of the dialog itself, outside the picker.
                    AllControls(F).OfType<TextBox>().Single(T => T.Parent.Parent == F).Text = "Fe";
                    AllControls(F).OfType<ColourPicker>().Single().WorkingColourRGB = Picked.Clone();
                    Click(F, "OK");
                });
                // Add opens the adder dialog, and the click returns after WhenShown has answered
                // it.
                Strip.Controls.OfType<Button>().Single(B => B.Text == "Add").PerformClick();

                Isotope Fe56 = new Isotope(ElementSymbol.Fe, 56);
                Assert.Contains(Fe56, Prof.MassPlottingParams.GetDefinedMasses(56));
                Assert.Equal(Picked, Prof.MassPlottingParams.GetPlotProperties(Fe56).DisplayColour);
            }
        }
    }
}
