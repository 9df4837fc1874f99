using System.Windows.Forms;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.LogBook
{
    /// <summary>
    /// Asks for the time, in seconds, by which the selected periods are moved (negative moves them
    /// earlier). The caller applies TimeShiftValue unless Cancelled.
    /// </summary>
    public partial class ModifyTimeShiftForm : ModifyDialog
    {
        public decimal TimeShiftValue = 0m;

        public ModifyTimeShiftForm(Project WorkingProject, Form Parent)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);
        }

        protected override bool TakeValues()
        {
            TimeShiftValue = nudShift.Value;
            return true;
        }
    }
}
