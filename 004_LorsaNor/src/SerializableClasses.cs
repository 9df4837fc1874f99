/*
 * Holds the classes written into application settings to restore form appearance and per-form
 * values. AllFormSettings keeps one FormRestoreHelper per form, found by its Matches test.
 * AllFormSettingsBootstrap stores that collection under the "LastFormSettings" setting and creates
 * it on first use. The *SettingsSave classes and CustomFormSaveFields are plain records of named
 * controls and name-value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.MathLib;
using LADRlib.Plotting;

namespace LorsaNor
{
    namespace Helpers
    {
        //For saving settings in review panel
        [Serializable()]
        public class ReviewPanelDisplaySettings
        {
            public int LastSelectedItemIndex;
            public int LastShownMass = -1;
            public ChartAxisType YAxisType;
            public ChartBackgroundScaling ScalingType;
            public bool ShowSignals = false;
            public bool ShowMassView = false;
        }

        //=========================================================

        //=========================================================
        //Used to auto-save form settings
        [Serializable()]
        public class AllFormSettings
        {
            public List<FormRestoreHelper> AllSettings = new List<FormRestoreHelper>();

            /// <summary>
            /// Linear search using Matches. A form with no entry gets a new helper built from it,
            /// which is added before being returned.
            /// </summary>
            public FormRestoreHelper Get(Form TheForm)
            {
                foreach (var S in AllSettings)
                {
                    if (S.Matches(TheForm))
                    {
                        return S;
                    }
                }
                FormRestoreHelper NewFormHelper = new FormRestoreHelper(TheForm);
                AllSettings.Add(NewFormHelper);
                return NewFormHelper;
            }

            //returns custom fields
            public CustomFormSaveFields Load(Form TheForm)
            {
                // Only a matching entry restores appearance. A form seen for the first time is
                // registered with a new helper and gets that helper's CustomFields without any
                // restore.
                foreach (var S in AllSettings)
                {
                    if (S.Matches(TheForm))
                    {
                        S.RestoreFormAppearance(TheForm);
                        return S.CustomFields;
                    }
                }


                FormRestoreHelper NewFormHelper = new FormRestoreHelper(TheForm);
                AllSettings.Add(NewFormHelper);
                return NewFormHelper.CustomFields;
            }

            public void Save(Form TheForm, CustomFormSaveFields CustomFields)
            {
                // Updates the first matching entry's appearance and replaces its custom fields by
                // reference. Otherwise a new helper built from the form is added with those
                // fields.
                foreach (var S in AllSettings)
                {
                    if (S.Matches(TheForm))
                    {
                        S.SaveFormAppearance(TheForm);
                        S.CustomFields = CustomFields;
                        return;
                    }
                }

                FormRestoreHelper NewFormHelper = new FormRestoreHelper(TheForm);
                NewFormHelper.CustomFields = CustomFields;
                AllSettings.Add(NewFormHelper);

            }

        }

        public static class AllFormSettingsBootstrap
        {
            public static bool RestoringAppearance;

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is NOT throwing an exception, weird side effect of settings")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "This is NOT throwing an exception, weird side effect of settings")]
            public static AllFormSettings Get(System.Configuration.ApplicationSettingsBase Settings)
            {
                try
                {
                    // Creates an empty collection when the setting is null or when reading it
                    // throws. The result is read back with "as", which gives null if the stored
                    // value is of another type.
                    if (Settings["LastFormSettings"] == null)
                    {
                        Settings["LastFormSettings"] = new AllFormSettings();
                    }
                }
                catch
                {
                    Settings["LastFormSettings"] = new AllFormSettings();
                }

                return Settings["LastFormSettings"] as AllFormSettings;
            }

            public static CustomFormSaveFields Restore(Form TheForm, System.Configuration.ApplicationSettingsBase Settings)
            {
                AllFormSettings TheFormSettings = AllFormSettingsBootstrap.Get(Settings);
                // RestoringAppearance is true only while Load runs, which gives other code a
                // static flag to test during the restore.
                RestoringAppearance = true;
                CustomFormSaveFields Fields = TheFormSettings.Load(TheForm);
                RestoringAppearance = false;
                return Fields;
            }
            /// <summary>
            /// Changes only the in-memory settings object; this method does not write the settings
            /// store.
            /// </summary>
            public static void Save(Form TheForm, System.Configuration.ApplicationSettingsBase Settings, CustomFormSaveFields CustomFields)
            {
                AllFormSettings TheFormSettings = AllFormSettingsBootstrap.Get(Settings);
                TheFormSettings.Save(TheForm, CustomFields);
            }
        }

        //=========================================================


        //=========================================================
        [Serializable()]
        public class SplitContainerSettingsSave
        {
            /// <summary>
            /// Name is the only link back to the control; the record holds no reference to it.
            /// </summary>
            public string Name;
            public float SplitterDistancePercentage; //percent distance along width or height, whichever the draggale direction is (0.0 - 1.0)
            public bool Panel1Collapsed;
            public bool Panel2Collapsed;
        }

        //=========================================================
        [Serializable()]
        public class TabControlSettingsSave
        {
            public string Name;
            /// <summary>
            /// Stored as a position, so it refers to whichever tab sits at that index.
            /// </summary>
            public int SelectedTabIndex;
        }

        //=========================================================
        [Serializable()]
        public class FastObjectListViewSettingsSave
        {
            public string Name;
            public byte[] Settings;
        }

        //=========================================================
        [Serializable()]
        public class ObjectListViewSettingsSave
        {
            public string Name;
            public byte[] Settings;
        }

        //=========================================================
        [Serializable()]
        public class CustomFormSaveFields
        {
            /// <summary>
            /// Parallel lists: FieldValues[i] belongs to FieldNames[i], so both must change
            /// together and keep equal length.
            /// </summary>
            public List<String> FieldNames = new List<String>();
            public List<String> FieldValues = new List<String>();

            public void Set(string Name, string Value)
            {
                // Null lists are replaced by empty ones. An existing name has its value replaced
                // at its first index; otherwise the name and value are appended together. For
                // example, Set("A","1") then Set("A","2") leaves one entry, A=2.
                if (FieldNames == null)
                {
                    FieldNames = new List<string>();
                }
                if (FieldValues == null)
                {
                    FieldValues = new List<string>();
                }

                if (FieldNames.Contains(Name))
                {
                    int i = FieldNames.IndexOf(Name);
                    FieldValues[i] = Value;
                }
                else
                {
                    FieldNames.Add(Name);
                    FieldValues.Add(Value);
                }
            }

            public string Get(string Name)
            {
                if (FieldNames == null)
                {
                    FieldNames = new List<string>();
                }
                if (FieldValues == null)
                {
                    FieldValues = new List<string>();
                }

                // A missing name returns an empty string, so an unset field and a field set to ""
                // look the same to callers.
                if (FieldNames.Contains(Name))
                {
                    int i = FieldNames.IndexOf(Name);
                    return FieldValues[i];
                }
                else
                {
                    return "";
                }
            }
        }
    }
}
