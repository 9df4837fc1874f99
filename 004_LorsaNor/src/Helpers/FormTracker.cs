/*
 * Returns the last form in Application.OpenForms, or null when no form is open.
 */
using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    public static class FormTracker
    {
      public static System.Windows.Forms.Form TopForm { 
            get {
                if (Application.OpenForms.Count > 0)
                    return Application.OpenForms[Application.OpenForms.Count - 1];
                else return null;
            }
        }


    }
}
