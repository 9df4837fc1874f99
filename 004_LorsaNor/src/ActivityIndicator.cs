using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor
{
    /// <summary>
    /// A small window with a spinner and a message, shown over a form while it is busy with work
    /// on its own thread. It is shown from another thread through CrossThreadHelper, so it keeps
    /// only the position of the form it covers, not the form itself.
    /// </summary>
    public partial class ActivityIndicator : Form
    {
        public ActivityIndicator(string Message, Form CoveredForm)
        {
            InitializeComponent();
            labelMessage.Text = Message;
            if (CoveredForm == null)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(CoveredForm.Left + (CoveredForm.Width - Width) / 2, CoveredForm.Top + (CoveredForm.Height - Height) / 2);
            }
        }

        private void ActivityIndicator_Shown(object sender, EventArgs e)
        {
            spinner.StartAnimation();
        }

        private void ActivityIndicator_FormClosing(object sender, FormClosingEventArgs e)
        {
            spinner.StopAnimation();
        }
    }
}
