using System.Configuration;
using LorsaNor.Helpers;

namespace LorsaNor
{
    /// <summary>
    /// The user's last choices in the forms of this library, kept between runs.
    /// </summary>
    public sealed class LorsaNor_Settings : ApplicationSettingsBase
    {
        private static readonly LorsaNor_Settings defaultInstance = (LorsaNor_Settings)Synchronized(new LorsaNor_Settings());

        public static LorsaNor_Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Window layouts of every form, read by name through AllFormSettingsBootstrap.
        /// </summary>
        [UserScopedSetting]
        public AllFormSettings LastFormSettings
        {
            get { return (AllFormSettings)this["LastFormSettings"]; }
            set { this["LastFormSettings"] = value; }
        }

        /// <summary>
        /// Index of the lowest ErrorLevel that pops up a message (2: errors and worse).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int ActionLogPanelLastNotificationThreshold
        {
            get { return (int)this["ActionLogPanelLastNotificationThreshold"]; }
            set { this["ActionLogPanelLastNotificationThreshold"] = value; }
        }

        [UserScopedSetting]
        public ReviewPanelDisplaySettings FormBackgrounds_ReviewPanel_LastSettings
        {
            get { return (ReviewPanelDisplaySettings)this["FormBackgrounds_ReviewPanel_LastSettings"]; }
            set { this["FormBackgrounds_ReviewPanel_LastSettings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public int FormQS_Interferences_LastPrecision
        {
            get { return (int)this["FormQS_Interferences_LastPrecision"]; }
            set { this["FormQS_Interferences_LastPrecision"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool FormQS_Interferences_LastShowErrors
        {
            get { return (bool)this["FormQS_Interferences_LastShowErrors"]; }
            set { this["FormQS_Interferences_LastShowErrors"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public int FormResults_LastPrecision
        {
            get { return (int)this["FormResults_LastPrecision"]; }
            set { this["FormResults_LastPrecision"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool FormResults_LastShowErrors
        {
            get { return (bool)this["FormResults_LastShowErrors"]; }
            set { this["FormResults_LastShowErrors"] = value; }
        }

        /// <summary>
        /// Tool bar buttons show their text beside the icon; otherwise the icon only, with the
        /// text as its tool tip.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AllFormsShowTextAndIcons
        {
            get { return (bool)this["AllFormsShowTextAndIcons"]; }
            set { this["AllFormsShowTextAndIcons"] = value; }
        }
    }
}
