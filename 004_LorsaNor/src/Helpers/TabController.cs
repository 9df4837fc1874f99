/*
 * Maps a tab's enabled flag and its validation result to the TabPageState used by
 * EnhancedTabControl.
 */
using System;
using LADRlib.Misc;

namespace LorsaNor.Helpers
{
    public static class TabController
    {
        public static TabPageState ResultMap(bool State, ValidationResult ValidResult)
        {
            // A disabled flag wins, whatever the validation result. Any ValidationResult value not
            // listed below throws.
            if (State == false) return TabPageState.Disabled;
            switch (ValidResult)
            {
                case ValidationResult.OK:
                    return TabPageState.Enabled;
                case ValidationResult.Information:
                    return TabPageState.Enabled_Information;
                case ValidationResult.Warning:
                    return TabPageState.Enabled_Warning;
                case ValidationResult.Error:
                    return TabPageState.Enabled_Error;
                default:
                    throw (new Exception("Programming error: unknown validation result."));
            }
        }
    }
}
