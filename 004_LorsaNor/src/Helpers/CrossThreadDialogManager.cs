/*
 * Shows message boxes from any thread after closing the tracked helper dialogs. ShowPopUp moves
 * itself onto the parent form's UI thread. PrepareForPopup then closes every registered
 * CrossThreadHelper through CloseAll and brings FormTracker.TopForm to the front before the box
 * appears. Add and Remove maintain the shared static list that CloseAll empties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    //This class manipulates a list of CrossThreadHelper objects, and helps driver popups from a background thread.
    public static class CrossThreadDialogManager
    {
        private static List<CrossThreadHelper> CurrentDialogs = new List<CrossThreadHelper>();

        public static DialogResult ShowPopUp(Form ParentForm, string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            if (ParentForm.InvokeRequired)
            {
                DialogResult TheDiag = DialogResult.Cancel;
                ParentForm.Invoke(new Action(() => { TheDiag = CrossThreadDialogManager.ShowPopUp(ParentForm, Text, Caption, Buttons, Icon); }));
                return TheDiag;
            }

            PrepareForPopup();

            int MaxLength = 1600;

            // A 2000-character message keeps its first 1600 characters, followed by a blank line
            // and "...plus 400 more characters."
            if (Text.Length > MaxLength)
            {
                Text = Text.Substring(0, MaxLength) + Environment.NewLine + Environment.NewLine + "...plus " + (Text.Length - MaxLength).ToString() + " more characters.";
            }

            return MessageBox.Show(ParentForm, Text, Caption, Buttons, Icon);


        }

        public static void PrepareForPopup()
        {
            CloseAll();
            if (FormTracker.TopForm != null)
            {
                Form TopForm = FormTracker.TopForm;

                //check to see if the form is okay, otherwise the rest of this is useless
                if (TopForm != null && !TopForm.IsDisposed && !TopForm.Disposing && TopForm.IsHandleCreated)
                {
                    TopForm.Invoke(new MethodInvoker(delegate()
                    {
                        // Checked again inside the delegate because the form may be disposed
                        // between the outer check and the moment Invoke runs it.
                        if (TopForm != null && !TopForm.IsDisposed && !TopForm.Disposing)
                        {
                            TopForm.BringToFront();
                        }
                    }));
                }
            }

        }

        public static void Add(CrossThreadHelper NewHelper)
        {
            CurrentDialogs.Add(NewHelper);
        }
        public static void Remove(CrossThreadHelper OldHelper)
        {
            CurrentDialogs.Remove(OldHelper);
        }
        public static void CloseAll()
        {
            if (CurrentDialogs.Count > 0)
            {
                // Walks backwards so that RemoveAt on null entries does not shift the indexes
                // still to visit. The form is read before Close and disposed after it, and the
                // whole list is cleared at the end.
                for (int i=CurrentDialogs.Count-1; i>=0; i-- )
                {
                    if (CurrentDialogs[i] == null)
                    {
                        CurrentDialogs.RemoveAt(i);
                        continue;
                    }
                    Form SaveForm = CurrentDialogs[i].FormToShow;
                    CurrentDialogs[i].Close();
                    SaveForm.Dispose();
                }

                CurrentDialogs.Clear();
            }
        }
    }
}
