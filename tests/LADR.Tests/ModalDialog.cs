using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorsaNor.Controls;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// Drives a modal dialog that the code under test opens: the action runs from the dialog's
    /// own message loop once it is shown, as a user's clicks would. A failing action closes the
    /// dialog so the caller returns, and Verify reports it.
    /// </summary>
    internal sealed class ModalDialog<T> where T : Form
    {
        private readonly Timer Poll = new Timer { Interval = 50 };
        private Exception Failure;
        public bool Shown { get; private set; }

        /// <param name="Which">Picks the dialog among the open forms of its type, when more than one is open.</param>
        public ModalDialog(Action<T> Act, Func<T, bool> Which = null)
        {
            Poll.Tick += delegate
            {
                T Dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (Which == null || Which(f)));
                if (Dialog == null) return;
                Poll.Stop();
                Shown = true;
                try
                {
                    Act(Dialog);
                }
                catch (Exception ex)
                {
                    Failure = ex;
                    Dialog.Close();
                    // A close that the form refuses (e.g. a box that fails validation) must not leave the caller waiting.
                    if (!Dialog.IsDisposed && Dialog.Visible) Dialog.Dispose();
                }
            };
            Poll.Start();
        }

        /// <summary>
        /// Throws what the action threw, or fails when the dialog never appeared.
        /// </summary>
        public void Verify()
        {
            Poll.Dispose();
            if (Failure != null) throw new Exception("Dialog action failed", Failure);
            if (!Shown) throw new Exception(typeof(T).Name + " was not shown");
        }
    }

    /// <summary>
    /// Reaches the designer-made controls of a form or control by name.
    /// </summary>
    internal static class UI
    {
        public static TControl Find<TControl>(Control Parent, string Name) where TControl : Control
        {
            return (TControl)Parent.Controls.Find(Name, true).Single();
        }

        /// <summary>
        /// A designer field (control, menu or tool strip item) of the object.
        /// </summary>
        public static TField Field<TField>(object Owner, string Name)
        {
            return (TField)Owner.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Owner);
        }

        public static object Call(object Owner, string Method, params object[] Arguments)
        {
            return Owner.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Owner, Arguments);
        }

        /// <summary>
        /// Runs a click handler of the object as its control would.
        /// </summary>
        public static void Handle(object Owner, string Handler)
        {
            Call(Owner, Handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// The tool strip item of the given name anywhere on the control.
        /// </summary>
        public static ToolStripItem Item(Control Parent, string Name)
        {
            return DialogTests.AllControls(Parent).OfType<ToolStrip>().SelectMany(T => T.Items.Cast<ToolStripItem>()).Single(I => I.Name == Name);
        }

        /// <summary>
        /// Answers the message box of the given title when it shows.
        /// </summary>
        public static void AnswerMessage(string Title, DialogResult Answer)
        {
            Timer Poll = new Timer { Interval = 50 };
            Poll.Tick += (s, e) =>
            {
                Form Box = Application.OpenForms.Cast<Form>().FirstOrDefault(F => F.Visible && F.Text == Title);
                if (Box == null) return;
                Poll.Stop();
                Box.DialogResult = Answer;
            };
            Poll.Start();
        }

        /// <summary>
        /// Pumps the message loop until the condition holds or the seconds run out.
        /// </summary>
        public static bool WaitFor(Func<bool> Condition, double Seconds = 20)
        {
            DateTime End = DateTime.Now.AddSeconds(Seconds);
            while (!Condition())
            {
                if (DateTime.Now > End) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Waits until the form's progress cover is gone, that is its background work has ended.
        /// </summary>
        public static void WaitForWork(Form F)
        {
            Assert.True(WaitFor(() => !F.Controls.OfType<ProgressIndicator>().Any()), "work did not end");
        }
    }
}
