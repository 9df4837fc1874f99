/*
 * Shows a form modally on a background thread of its own and lets other threads close it. The
 * constructor registers the helper with CrossThreadDialogManager and starts that thread, which
 * runs ShowDialog and raises a volatile flag once the form is shown. Close unregisters the helper,
 * waits for that flag or for the thread to end, then runs Close and Dispose on the form's own
 * thread through Invoke. Dispose calls Close and then joins the thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace LorsaNor.Helpers
{
    public class CrossThreadHelper
    {
        /// <summary>
        /// Volatile because the dialog thread writes it while Close reads it from another thread.
        /// </summary>
        private volatile bool FormShown;

        public Form FormToShow;

        private Thread BGThreadForIt;

        public CrossThreadHelper(Form ToShow)
        {
            FormToShow = ToShow;
            CrossThreadDialogManager.Add(this);
            BGThreadForIt = new Thread(Run);
            LADRlib.Util.Threading.FormatThread(BGThreadForIt);
            BGThreadForIt.Name = "LAGRlibGUI.Helpers.CrossThreadHelper";
            BGThreadForIt.Start();
        }

        internal void Run()
        {
            // If the form is already disposed, the thread ends at once without showing anything,
            // and the wait loop in Close exits because the thread is no longer alive.
            if (FormToShow != null && !FormToShow.IsDisposed && !FormToShow.Disposing)
            {
                FormToShow.Shown += FormToShow_Shown;
                FormToShow.ShowDialog();
            }
        }

        private void FormToShow_Shown(object sender, EventArgs e)
        {
            FormShown = true;
        }

        public void Close()
        {
            CrossThreadDialogManager.Remove(this);
            // Invoke needs the handle and the ShowDialog message loop on the background thread, so
            // wait for Shown first, or for the thread to end, polling every 100 ms.
            while (!FormShown && BGThreadForIt.IsAlive)
            {
                Thread.Sleep(100);
            }
            if (BGThreadForIt.IsAlive && FormToShow != null && !FormToShow.IsDisposed && !FormToShow.Disposing && FormToShow.IsHandleCreated)
            {
                // Any exception from Invoke is caught and ignored, so this step of Close never
                // throws.
                try
                {
                    FormToShow.Invoke(new MethodInvoker(delegate
                    {
                        // Checked again inside the delegate because the dialog may have ended
                        // between the outer check and this delegate running.
                        if (BGThreadForIt.IsAlive && FormToShow != null && !FormToShow.IsDisposed && !FormToShow.Disposing)
                        {
                            FormToShow.Close();
                            FormToShow.Dispose();
                        }
                    }));
                }
                catch
                {
                }
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Makes repeated Dispose calls run Close and Join only once.
        /// </summary>
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    Close();
                    // Waits until ShowDialog has returned, so the thread has ended when Dispose
                    // returns.
                    if (BGThreadForIt != null && BGThreadForIt.IsAlive)
                    { BGThreadForIt.Join(); }
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        #endregion
    }
}
