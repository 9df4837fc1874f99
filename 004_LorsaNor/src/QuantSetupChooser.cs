/*
 * Lets the user pick one quantification setup of a project, or an optional "all" entry that is
 * held as a null setup, through a drop-down, a row of one button per entry, and previous/next
 * arrows. InitControl stores the project and calls MakeButtons, which rebuilds the combo items and
 * buttons and picks a starting setup. Every user choice goes through SetQSByString and SetQS,
 * which change CurrentQS and refresh the display through UpdateGUI. A real change then raises
 * NewQS, unless FormSavingAndClosing has been called. UpdateGUI hides the control when the project
 * has at most one setup, and otherwise matches the button highlight, validation images and combo
 * index to CurrentQS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LorsaNor.Helpers;

namespace LorsaNor
{
    public partial class QuantSetupChooser : UserControl
    {
        private Project CurrentProject;
        private QuantSetup CurrentQS;
        /// <summary>
        /// Set only by FormSavingAndClosing and never cleared here; after that, OnNewQS and
        /// OnWasEdited return at once.
        /// </summary>
        private bool IsFormSavingAndClosing;
        public bool AllQSOption;
        public bool HideButtons;

        /// <summary>
        /// Holds exactly the buttons made by MakeAndAddQSButton, so MakeButtons can remove them
        /// from tsMain while keeping the label, arrows, combo and separator.
        /// </summary>
        private List<ToolStripButton> QSBUttons = new List<ToolStripButton>();
        private string ShowAllQSString = "*All QSs*";
        /// <summary>
        /// Pairs of button text and image: a button whose text equals Item1 shows that image. If
        /// several pairs match, the last one in the list wins.
        /// </summary>
        private List<Tuple<string, Image>> QSValidationIcons = new List<Tuple<string, Image>>();
        /// <summary>
        /// UpdateGUI disables any setup button whose text appears in this list.
        /// </summary>
        private List<string> DisabledQSes = new List<string>();

        public QuantSetupChooser()
        {
            InitializeComponent();
        }
        public QuantSetup GetCurrentQS()
        {
            return CurrentQS;
        }
        public event EventHandler NewQS;
        public void OnNewQS()
        {
            if (IsFormSavingAndClosing)
                return;
            if (NewQS != null)
                NewQS(this, EventArgs.Empty);
        }

        public event EventHandler WasEdited;
        public void OnWasEdited()
        {
            if (IsFormSavingAndClosing)
                return;
            // When no one handles WasEdited, the control refreshes itself instead.
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
        }

        /// <summary>
        /// Used both to label entries and to match buttons and combo items against CurrentQS, so
        /// every comparison here depends on this name.
        /// </summary>
        String QSDisplayName(QuantSetup aQS)
        {
            return aQS.UniqueName;
        }


        public void InitControl(Project _CurrentProject, bool _AllQSOption)
        {
            CurrentProject = _CurrentProject;
            AllQSOption = _AllQSOption;
            this.DoubleBuffered = true;
            MakeButtons();
        }
        public void MakeButtons()
        {
            tscbQSes.Items.Clear();
            foreach (ToolStripButton aToolButton in QSBUttons)
            {
                tsMain.Items.Remove(aToolButton);
            }
            QSBUttons.Clear();

            if (CurrentProject == null)
            {
                this.Enabled = false;
                return;
            }
            // Returning here leaves the combo empty, with no buttons and the control disabled.
            if (CurrentProject.QuantificationSetups.QuantSetups.Count <= 0)
            {
                this.Enabled = false;
                return;
            }

            if (AllQSOption)
            {
                tscbQSes.Items.Add(ShowAllQSString);
                MakeAndAddQSButton(ShowAllQSString);
            }

            if (CurrentProject.QuantificationSetups.QuantSetups.Count > 0)
            {
                foreach (QuantSetup aQS in CurrentProject.QuantificationSetups.QuantSetups)
                {
                    tscbQSes.Items.Add(QSDisplayName(aQS));
                    MakeAndAddQSButton(QSDisplayName(aQS));
                }
            }
            else
            {
                this.Enabled = false;
            }

            // With the "all" option the start choice is null; otherwise it is the first setup.
            // SetQS refreshes only on a change, so the new buttons are refreshed here as well.
            if (AllQSOption)
                SetQS(null);
            else SetQS(CurrentProject.QuantificationSetups.QuantSetups[0]);
            UpdateGUI();
        }
        /// <summary>
        /// Buttons are added after the separator in the same order as the combo items. A click is
        /// resolved through TSB_Click, which uses the button's text.
        /// </summary>
        private void MakeAndAddQSButton(string ButtonText)
        {
            ToolStripButton tsb = new ToolStripButton(ButtonText);
            tsb.CheckOnClick = false;
            tsb.Click += TSB_Click;
            QSBUttons.Add(tsb);
            tsMain.Items.Add(tsb);
        }

        public void SetValidationIcons(List<Tuple<string, Image>> _ValidationIcons)
        {
            QSValidationIcons = _ValidationIcons;
            UpdateGUI();
        }

        public void UpdateGUI()
        {
            if (CurrentProject == null)
            {
                this.Enabled = false;
                return;
            }
            this.Enabled = true;
            // With zero or one setup there is nothing to choose, so the control shrinks to height
            // 0 and the sync steps below are skipped. This holds even when the "all" entry would
            // make two choices.
            if (CurrentProject.QuantificationSetups.QuantSetups.Count <= 1)
            {
                this.Enabled = false;
                this.Visible = false;
                this.Height = 0;
                return;
            }
            else
            {
                this.Visible = true;
                this.Enabled = true;
                // Three pixels below the toolstrip leave room for the two lines OnPaintBackground
                // draws at Height-2 and Height-1.
                this.Height = tsMain.Bottom + 3;
            }

            foreach (ToolStripButton aBTN in QSBUttons)
            {
                bool isCurrent = false;
                if (CurrentQS == null)
                {
                    // A null CurrentQS stands for the "all" entry.
                    isCurrent = (aBTN.Text == ShowAllQSString);
                }
                else
                {
                    isCurrent = (aBTN.Text == QSDisplayName(CurrentQS));
                }
                if (isCurrent)
                {
                    GUIHelpers.SelectToolStripButton(aBTN);
                }
                else
                {
                    GUIHelpers.DeselectToolStripButton(aBTN);
                }

                // Enabled state and image are reset on every pass before being set again, so a
                // name taken out of DisabledQSes or the icon list returns to normal on the next
                // refresh.
                aBTN.Enabled = true;
                aBTN.Image = null;
                aBTN.DisplayStyle = ToolStripItemDisplayStyle.Text;
                if (aBTN.Text != ShowAllQSString)
                {
                    if (DisabledQSes.Contains(aBTN.Text))
                    {
                        aBTN.Enabled = false;

                    }
                    foreach (Tuple<string, Image> aT in QSValidationIcons)
                    {
                        if (aT.Item1 == aBTN.Text)
                        {
                            aBTN.Image = aT.Item2;
                            aBTN.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                    }
                }
            }

            // SelIndex stays -1 if no item matches, for example a null CurrentQS without the "all"
            // option. In that case the combo keeps its previous selection.
            int SelIndex = -1;
            for (int i = 0; i < tscbQSes.Items.Count; i++)
            {
                if (CurrentQS == null)
                {
                    if (tscbQSes.Items[i].ToString() == ShowAllQSString)
                    {
                        SelIndex = i;
                        break;
                    }
                }
                else
                {
                    if (tscbQSes.Items[i].ToString() == QSDisplayName(CurrentQS))
                    {
                        SelIndex = i;
                        break;
                    }
                }
            }
            if (SelIndex >= 0)
            {
                // The handler is detached so that setting the index here does not call back into
                // SetQSByString and raise NewQS for a change made in code.
                tscbQSes.SelectedIndexChanged -= tscbQSes_SelectedIndexChanged;
                tscbQSes.SelectedIndex = SelIndex;
                tscbQSes.SelectedIndexChanged += tscbQSes_SelectedIndexChanged;
            }


            // Example: with 3 items, index 0 disables Prev and enables Next, and index 2 disables
            // Next.
            tsbPrevQS.Enabled = (tscbQSes.SelectedIndex > 0);
            tsbNextQS.Enabled = (tscbQSes.SelectedIndex < tscbQSes.Items.Count - 1);

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.DrawLine(SystemPens.ControlDarkDark, new Point(0, Height - 2), new Point(Width, Height - 2));
            e.Graphics.DrawLine(SystemPens.ControlDark, new Point(0, Height - 1), new Point(Width, Height - 1));
        }

        /// <summary>
        /// Changing SelectedIndex fires tscbQSes_SelectedIndexChanged, which switches the setup and
        /// raises NewQS.
        /// </summary>
        private void tsbNextQS_Click(object sender, EventArgs e)
        {
            if (tscbQSes.SelectedIndex < tscbQSes.Items.Count - 1)
                tscbQSes.SelectedIndex++;
        }

        private void tsbPrevQS_Click(object sender, EventArgs e)
        {
            if (tscbQSes.SelectedIndex > 0)
                tscbQSes.SelectedIndex--;
        }

        private void TSB_Click(object sender, EventArgs e)
        {
            ToolStripButton aTSB = sender as ToolStripButton;
            // Clicking the button that is already current makes SetQS return false, so no NewQS is
            // raised.
            if (SetQSByString(aTSB.Text))
                OnNewQS();
        }

        private void tscbQSes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SetQSByString(tscbQSes.Text))
                OnNewQS();

        }

        private bool SetQSByString(string QSName)
        {
            if (QSName == ShowAllQSString)
                return (SetQS(null));
            return (SetQS(CurrentProject.QuantificationSetups.GetByName(QSName)));
        }

        /// <summary>
        /// Compares by reference and refreshes only on an actual change. It does not raise NewQS,
        /// so a call from code notifies no one; only the user-driven handlers call OnNewQS.
        /// </summary>
        public bool SetQS(QuantSetup NewQS)
        {
            if (CurrentQS != NewQS)
            {
                CurrentQS = NewQS;
                UpdateGUI();
                return true;
            }
            return false;
        }

    }
}
