/*
 * Declares the form cloning levels, each pairing a project cloning choice with a profile cloning
 * choice.
 */
using LorsaNor.Controls;
using LADRlib;
using System.Windows.Forms;

namespace LorsaNor
{
    public enum FormCloningLevel
    {
        None,
        ProjectDeep_ProfileNone,
        Project_ProfileNone,
        ProjectDeep_Profile,
        Project_Profile,
        ProjectNone_Profile
    }
}
