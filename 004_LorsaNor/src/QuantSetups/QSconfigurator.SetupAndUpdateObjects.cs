/*
 * Configures and edits a single quantification setup (WorkingQS) against the current profile and
 * project. The constructor fills the combo boxes and attaches ObjectListView delegates. These
 * delegates work out validation icons, tooltips and cell text each time a table asks, reading
 * WorkingProfile, WorkingProject and WorkingQS at that moment. SetWorkingQS switches the edited
 * setup and syncs it with the profile or project, depending on EditingTarget. It then hands the
 * setup to the child panels and refreshes the GUI. UpdateObjects copies control values back into
 * the setup, but only for the tab that is currently selected, and then raises WasEdited. LayoutGUI
 * stretches tables and panels to fill their tabs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using LADRlib;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.Processing.Overlaps;

using LorsaNor.Helpers;

namespace LorsaNor.QuantSetups
{
  public partial class QSconfigurator : UserControl
  {
    #region Standards
    /// <summary>
    /// The columns used in the CalStandardsTable.
    /// </summary>
    private List<BrightIdeasSoftware.OLVColumn> CalStandardColumns = new List<BrightIdeasSoftware.OLVColumn>();
    /// <summary>
    /// The columns used in the SecondaryStandardsTable.
    /// </summary>
    private List<BrightIdeasSoftware.OLVColumn> SecStandardColumns = new List<BrightIdeasSoftware.OLVColumn>();
    /// <summary>
    /// The columns used in the RatioCalStandardsTable.
    /// </summary>
    private List<BrightIdeasSoftware.OLVColumn> RatioCalStandardColumns = new List<BrightIdeasSoftware.OLVColumn>();
    /// <summary>
    /// The columns used in the RatioSecondaryStandardsTable.
    /// </summary>
    private List<BrightIdeasSoftware.OLVColumn> RatioSecStandardColumns = new List<BrightIdeasSoftware.OLVColumn>();
    #endregion

    #region GUI-standards
    /// <summary>
    /// The decimal precision of the number boxes in the interferences summary.
    /// </summary>
    public int Interferences_Precision = 5;

    /// <summary>
    /// Indicates whether standards in the tables should be limited to project members.
    /// </summary>
    public bool ShowOnlyProjectStandards = true;

    /// <summary>
    /// The delegates set up here are not bound to a particular setup; they read the WorkingQS,
    /// WorkingProfile and WorkingProject fields whenever a cell is drawn or edited. They therefore
    /// show whatever SetWorkingQS assigned later, and most of them assume those fields are set by
    /// the time a table renders rows.
    /// </summary>
    public QSconfigurator()
    {
      InitializeComponent();

      // Forwards edits made in the modular options panel to this control's own WasEdited
      // notification.
      optionsPanel1.WasEdited += OptionsPanel1_WasEdited;

      #region Initialize Combos
      // The order in which items are added fixes their SelectedIndex, and UpdateObjects switches
      // on that index: 0 becomes QuantCalcType.IS and 1 becomes QuantCalcType.NORM_IS. Inserting
      // an item before these shifts that mapping.
      comboBox1.Items.Clear();
      comboBox1.Items.Add("Use Internal Standard");
      comboBox1.Items.Add("Use Normalisation With Internal Standard");

      // As with comboBox1, the position of each item is its SelectedIndex. Reordering or inserting
      // items changes which index any reader of this combo receives.
      cboCPbModel.Items.Clear();
      cboCPbModel.Items.Add("None");
      cboCPbModel.Items.Add("Compute from 207/206");
      cboCPbModel.Items.Add("Compute from 208");
      cboCPbModel.Items.Add("Compute from 204");

      cboCPbComposition.Items.Clear();
      cboCPbComposition.Items.Add("Stacey Kramers 1975 (RM Age)");
      cboCPbComposition.Items.Add("Stacey Kramers 1975 (Custom Age)");
      cboCPbComposition.Items.Add("Custom Composition");

      #endregion
      #region Initialize Tables
      olvQSTable_CalStds.SmallImageList = GUIHelpers.GetValidationImageList();
      // ObjectListView treats an int returned from an ImageGetter as an index into SmallImageList.
      // The numeric value of each ValidationResult must therefore match the position of its icon
      // in the list from GetValidationImageList.
      olvCol_QS_Mass.ImageGetter = ((rowObject) =>
      {
        string vMessage;
        QuantSetupUnit tQUnit = rowObject as QuantSetupUnit;
        ValidationResult tVCode = tQUnit.ValidateCalibration(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return (int)tVCode;
      });
      // Runs the same calibration validation again, only to get its message. Only the mass column
      // gets a tooltip; returning null for every other column leaves them without one.
      olvQSTable_CalStds.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_QS_Mass)
          return null;

        QuantSetupUnit tQUnit = x as QuantSetupUnit;
        string vMessage;
        tQUnit.ValidateCalibration(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return vMessage;
      });
        
      // Writes the checkbox state straight into the unit and raises OnWasEdited so the change is
      // reported as an edit.
      olvCol_QS_ExcludeFromTotal.AspectPutter = ((x, newValue) =>
      {
        QuantSetupUnit unit = (QuantSetupUnit)x;
        if (x != null)
        {
          unit.ExcludeFromTotal = (bool)newValue;
          OnWasEdited();
        }
      });
      // Shows nothing when the row is not a QuantSetupUnit, has no factor, or the factor fails
      // IsValid(). Otherwise the factor is formatted with ToString(6, true).
      olvCol_QS_MatrixFactor.AspectGetter = ((x) =>
      {
        QuantSetupUnit unit = x as QuantSetupUnit;
        if (unit == null)
          return "";

        if (unit.MatrixCorrectionFactor == null)
          return "";

        if (!unit.MatrixCorrectionFactor.IsValid())
          return "";

        return unit.MatrixCorrectionFactor.ToString(6, true);
      });
      // Blank input returns early, so clearing the cell keeps the existing factor rather than
      // removing it. Text that the Value constructor rejects is logged as an Lv2_Error in the
      // project's action log, and the old factor stays in place.
      olvCol_QS_MatrixFactor.AspectPutter = ((x, NewValue) =>
      {
        QuantSetupUnit unit = x as QuantSetupUnit;
        if (unit == null)
          return;

        string value = NewValue as string;
        if (string.IsNullOrEmpty(value))
          return;

        try
        {
          unit.MatrixCorrectionFactor = new Value(value);
        }
        catch
        {
          WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Invalid entry \"" + value + "\". Unable to convert to value.");
        }
      });
      #endregion
      #region Initialize Elemental Stoichiometry Table

      // String key for a blank icon. The mass-column ImageGetters return this key instead of an
      // int index for masses that will not be quantified, so those rows show an empty icon rather
      // than a validation state.
      string BLANK_IMAGE_KEY = "NOIMAGE";

      olvQSTable_ElStoich.SmallImageList = GUIHelpers.GetValidationImageList();
      // The blank image is appended after the validation icons, so the integer indices the
      // validation codes rely on are not shifted.
      olvQSTable_ElStoich.SmallImageList.Images.Add(BLANK_IMAGE_KEY, LorsaNor_Icons_v1.Blank_16);
      olvCol_Stoich_Mass.ImageGetter = ((rowObject) =>
      {
        // With no setup loaded there is nothing to validate, so no image is shown.
        if (WorkingQS == null)
          return null;

        QuantSetupUnit tQUnit = rowObject as QuantSetupUnit;

        // Stoichiometry validation runs only for masses the setup will quantify; every other mass
        // gets the blank icon.
        if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, tQUnit.Mass))
          return BLANK_IMAGE_KEY;

        string vMessage;
        ValidationResult tVCode = tQUnit.ValidateStoichiometry(WorkingProfile, WorkingProject, WorkingQS, out vMessage);

        return (int)tVCode;
      });
      // The tooltip repeats the stoichiometry validation only to get its message text.
      olvQSTable_ElStoich.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_Stoich_Mass)
          return null;

        QuantSetupUnit tQUnit = x as QuantSetupUnit;
        string vMessage;
        tQUnit.ValidateStoichiometry(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return vMessage;
      });
      #endregion
      #region Initialize Secondary Standard Selection Table

      olvQSTable_SecStds.SmallImageList = GUIHelpers.GetValidationImageList();
      olvQSTable_SecStds.SmallImageList.Images.Add(BLANK_IMAGE_KEY, LorsaNor_Icons_v1.Blank_16);
      // Follows the same pattern as the stoichiometry table: a blank icon for masses that are not
      // quantified, otherwise the secondary-standard correction validation result.
      olvCol_SecStds_Mass.ImageGetter = ((rowObject) =>
      {
        if (WorkingQS == null)
          return null;

        QuantSetupUnit tQUnit = rowObject as QuantSetupUnit;

        if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, tQUnit.Mass))
          return BLANK_IMAGE_KEY;

        string vMessage;
        ValidationResult tVCode = tQUnit.ValidateSecStdCorrection(WorkingProfile, WorkingProject, WorkingQS, out vMessage);

        return (int)tVCode;
      });
      olvQSTable_SecStds.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_SecStds_Mass)
          return null;

        QuantSetupUnit tQUnit = x as QuantSetupUnit;
        string vMessage;
        tQUnit.ValidateSecStdCorrection(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return vMessage;
      });
      #endregion
      #region Initialize Down Hole Fractionation Table

      olvDownHole.SmallImageList = GUIHelpers.GetValidationImageList();
      olvDownHole.SmallImageList.Images.Add(BLANK_IMAGE_KEY, LorsaNor_Icons_v1.Blank_16);
      // Follows the same pattern again, using down-hole fractionation validation for quantified
      // masses.
      olvCol_DownHole_Mass.ImageGetter = ((rowObject) =>
      {
        if (WorkingQS == null)
          return null;

        QuantSetupUnit tQUnit = rowObject as QuantSetupUnit;

        if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, tQUnit.Mass))
          return BLANK_IMAGE_KEY;

        string vMessage;
        ValidationResult tVCode = tQUnit.ValidateDownHole(WorkingProfile, WorkingProject, WorkingQS, out vMessage);

        return (int)tVCode;
      });

      olvDownHole.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_DownHole_Mass)
          return null;

        QuantSetupUnit tQUnit = x as QuantSetupUnit;
        string vMessage;
        tQUnit.ValidateDownHole(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return vMessage;
      });
      #endregion
      #region Initialize Stoichiometry Tab
      // The ratio is shown only once a stoichiometry compound is set, formatted to three decimals;
      // for example, 1.5 becomes "1.500".
      olvCol_Stoich_Ratio.AspectGetter = ((x) =>
      {
        QuantSetupUnit unit = x as QuantSetupUnit;

        if (unit.StoichiometryCompound == null)
          return "";

        return unit.StoichiometryRatio.ToString("F3");
      });

      olvCol_Stoich_Formula.AspectGetter = ((x) =>
      {
        QuantSetupUnit unit = x as QuantSetupUnit;
        return unit.FormulaString;
      });
      olvCol_Stoich_Compound.AspectGetter = ((x) =>
      {
        QuantSetupUnit unit = x as QuantSetupUnit;
        return unit.StoichiometryCompound;
      });
      #endregion
      #region Initialize Interferences Tab
      olvQSTable_IntFnc.SmallImageList = GUIHelpers.GetValidationImageList();
      olvQSTable_IntFnc.SmallImageList.Images.Add(BLANK_IMAGE_KEY, LorsaNor_Icons_v1.Blank_16);
      // Interference rows are validated against WorkingQS.Interferences. This getter does not
      // check for a null WorkingQS, so the table must only be drawn while a setup is loaded.
      olvCol_Int_TargetMass.ImageGetter = ((rowObject) =>
      {
        string vMessage;
        OverlapOperation ovOp = (OverlapOperation)rowObject;
        ValidationResult tVCode = ovOp.Validate(WorkingProfile, WorkingProject, WorkingQS.Interferences, out vMessage);
        return (int)tVCode;
      });
      olvQSTable_IntFnc.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_Int_TargetMass)
          return null;

        string vMessage;
        OverlapOperation ovOp = (OverlapOperation)x;
        ovOp.Validate(WorkingProfile, WorkingProject, WorkingQS.Interferences, out vMessage);
        return vMessage;
      });

      // Uses the public Interferences_Precision field (5 by default). A change to that field
      // appears the next time the table requests this aspect.
      olvCol_Int_Multiplier.AspectGetter = ((x) =>
      {
        OverlapOperation ovOp = (OverlapOperation)x;
        return ovOp.Multiplier.ToString(Interferences_Precision, Interferences_ShowErrors);
      });
      // Follows the same rules as the matrix factor: rows that are not OverlapOperation and blank
      // input are ignored, and text that cannot be parsed is logged and leaves the multiplier
      // unchanged.
      olvCol_Int_Multiplier.AspectPutter = ((x, NewValue) =>
      {
        OverlapOperation ovOp = x as OverlapOperation;
        if (ovOp == null)
          return;

        string value = NewValue as string;
        if (string.IsNullOrEmpty(value))
          return;

        try
        {
          ovOp.Multiplier = new Value(value);
        }
        catch
        {
          WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Invalid entry \"" + value + "\". Unable to convert to value.");
        }
      });

      olvCol_Int_MassBias.AspectGetter = ((x) =>
      {
        OverlapOperation ovOp = (OverlapOperation)x;
        return ovOp.MassBias.ToString(Interferences_Precision, Interferences_ShowErrors);
      });
      // Mass bias follows the same parse-and-log rules as the multiplier above.
      olvCol_Int_MassBias.AspectPutter = ((x, NewValue) =>
      {
        OverlapOperation ovOp = x as OverlapOperation;
        if (ovOp == null)
          return;

        string value = NewValue as string;
        if (string.IsNullOrEmpty(value))
          return;

        try
        {
          ovOp.MassBias = new Value(value);
        }
        catch
        {
          WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Invalid entry \"" + value + "\". Unable to convert to value.");
        }
      });

      // The equation text is built only while a profile is loaded; otherwise the cell is empty.
      olvCol_Int_Eq.AspectGetter = ((x) =>
      {
        OverlapOperation ovOp = (OverlapOperation)x;
        if (WorkingProfile != null)
          return ovOp.Equation(Interferences_Precision, Interferences_ShowErrors);
        return "";
      });
      #endregion
      #region Initialize Element Mapping Tab
      olvElementMapping.SmallImageList = GUIHelpers.GetValidationImageList();
      olvElementMapping.SmallImageList.Images.Add(BLANK_IMAGE_KEY, LorsaNor_Icons_v1.Blank_16);
      // Element-mapping rows are validated against the whole setup; the result is used as an icon
      // index in the same way as in the other tables.
      olvCol_ElMap_Element.ImageGetter = ((rowObject) =>
      {
        string vMessage;
        QuantSetupElementMappingUnit mapUnit = (QuantSetupElementMappingUnit)rowObject;
        ValidationResult tVCode = mapUnit.Validate(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return (int)tVCode;
      });
      olvElementMapping.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_ElMap_Element)
          return null;

        string vMessage;
        QuantSetupElementMappingUnit mapUnit = (QuantSetupElementMappingUnit)x;
        mapUnit.Validate(WorkingProfile, WorkingProject, WorkingQS, out vMessage);
        return vMessage;
      });
      #endregion
      #region Initialize Dating Tab
      olvUPb_Standards.SmallImageList = GUIHelpers.GetValidationImageList();
      // Ratios that are not set to quantify show the icon at the index of ValidationCode.Blank in
      // the validation image list; no string key is used here.
      olvCol_UPb_Name.ImageGetter = ((rowObject) =>
      {
        RadiogenicRatio rcRatio = rowObject as RadiogenicRatio;

        if (!rcRatio.ShouldQuantify)
          return (int)ValidationCode.Blank;

        string vMessage;
        ValidationResult tVCode = rcRatio.Validate(WorkingProfile, WorkingProject, out vMessage);
        return (int)tVCode;
      });
      olvUPb_Standards.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_UPb_Name)
          return null;

        RadiogenicRatio rcRatio = x as RadiogenicRatio;
        string vMessage;
        rcRatio.Validate(WorkingProfile, WorkingProject, out vMessage);
        return vMessage;
      });
      // Returns null instead of a bool for unavailable ratios, so those rows carry no enabled
      // value.
      olvCol_UPb_Enabled.AspectGetter = ((x) =>
      {
        RadiogenicRatio rcRatio = x as RadiogenicRatio;
        if (!rcRatio.Available)
          return null;

        return rcRatio.Enabled;
      });
      // Edits to unavailable ratios are ignored.
      olvCol_UPb_Enabled.AspectPutter = ((x, newValue) =>
      {
        RadiogenicRatio rcRatio = x as RadiogenicRatio;
        if (!rcRatio.Available)
          return;

        // never allow U/Pb ratios to be disabled, or standards will not quantify
        if (rcRatio.Ratio.Equals(RadiogenicRatio.Ratio207235))
          return;
        if (rcRatio.Ratio.Equals(RadiogenicRatio.Ratio206238))
          return;
        
        // A null new value counts as disabled.
        bool enabled = false;
        if (newValue != null)
          enabled = (bool)newValue;

        rcRatio.Enabled = enabled;
      });
      #endregion
      #region Initialize Common-Lead Composition Table
      // Returns "ERR" when there is no custom common-lead composition. Returns an empty string
      // when the row has no precise ratio, when CheckAbundanceComposition fails, or while
      // abundances by mass are being edited. In those last two cases no atom ratio is displayed.
      olvCol_IsoComp_RatioByAtoms.AspectGetter = ((x) =>
      {
        Ratio ratio = x as Ratio;
        if (ratio == null)
          return "";
        if (ratio.PreciseRatio == null)
          return "";

        IsotopeSystem composition = WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition;
        
        if (composition == null)
          return "ERR";
        if (!composition.CheckAbundanceComposition() | composition.AbundancesByMassBeingEdited())
          return "";
        
        return ratio.PreciseRatio.ToString(6, true);
      });
      // Does not write to the row object itself. It finds the entry in composition.GetAllRatios()
      // whose MassRatio equals the row's, sets that entry, and writes the whole list back through
      // SetComposition. The loop stops at the first match.
      olvCol_IsoComp_RatioByAtoms.AspectPutter = ((x, NewValue) =>
      {
        Ratio ratio = x as Ratio;
        if (ratio == null)
          return;
        string value = NewValue as string;
        if (string.IsNullOrEmpty(value))
          return;

        IsotopeSystem composition = WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition;
        if (composition == null)
          return;
        if (!composition.CheckAbundanceComposition() | composition.AbundancesByMassBeingEdited())
          return;
        
        List<Ratio> ratios = composition.GetAllRatios();
        foreach (Ratio r in ratios)
        {
          if (r.MassRatio.Equals(ratio.MassRatio))
          {
            // A parse failure returns before SetComposition is called, so the composition is left
            // exactly as it was and the error is recorded in the action log.
            try
            {
              r.PreciseRatio = new Value(value);
            }
            catch
            {
              WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Invalid entry \"" + value + "\". Unable to convert to value.");
              return;
            }
            break;
          }
        }

        // Also runs when no entry matched, in which case it applies the list unchanged.
        composition.SetComposition(ratios);
      });

      // The mass-based counterpart of the atom-ratio column, with the same "ERR" and blank rules
      // but reading PreciseRatioByMass.
      olvCol_IsoComp_RatioByMass.AspectGetter = ((x) =>
      {
        Ratio ratio = x as Ratio;
        if (ratio == null)
          return "";
        if (ratio.PreciseRatioByMass == null)
          return "";

        IsotopeSystem composition = WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition;

        if (composition == null)
          return "ERR";
        if (!composition.CheckAbundanceComposition() | composition.AbundancesByMassBeingEdited())
          return "";

        return ratio.PreciseRatioByMass.ToString(6, true);
      });
      // Works like the atom-ratio putter, except that it sets PreciseRatioByMass on the matching
      // entry before applying the list with SetComposition.
      olvCol_IsoComp_RatioByMass.AspectPutter = ((x, NewValue) =>
      {
        Ratio ratio = x as Ratio;
        if (ratio == null)
          return;
        string value = NewValue as string;
        if (string.IsNullOrEmpty(value))
          return;

        IsotopeSystem composition = WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition;
        if (composition == null)
          return;
        if (!composition.CheckAbundanceComposition() | composition.AbundancesByMassBeingEdited())
          return;

        List<Ratio> ratios = composition.GetAllRatios();
        foreach (Ratio r in ratios)
        {
          if (r.MassRatio.Equals(ratio.MassRatio))
          {
            try
            {
              r.PreciseRatioByMass = new Value(value);
            }
            catch
            {
              WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Invalid entry \"" + value + "\". Unable to convert to value.");
              return;
            }
            break;
          }
        }

        composition.SetComposition(ratios);
      });
      #endregion
      #region Initialize Ratio Quant Tab
      olvRatioTable_Ratios.SmallImageList = GUIHelpers.GetValidationImageList();
      // Each quantified ratio is validated against the profile and project only, not the setup,
      // and the result is used as the icon index.
      olvCol_QuantRatios_Ratios_MassRatio.ImageGetter = ((rowObject) =>
      {
        string vMessage;
        ValidationResult tVCode = ((QuantifiedRatio)rowObject).Validate(WorkingProfile, WorkingProject, out vMessage);
        return (int)tVCode;
      });
      olvRatioTable_Ratios.CellToolTipGetter = ((OLVObject, x) =>
      {
        if (OLVObject != olvCol_QuantRatios_Ratios_MassRatio)
          return null;

        string vMessage;
        QuantifiedRatio qRatio = (QuantifiedRatio)x;
        qRatio.Validate(WorkingProfile, WorkingProject, out vMessage);
        return vMessage;
      });
      #endregion

      // Forwards composition-rule edits to this control's WasEdited notification, as is done for
      // the options panel.
      compositionRuleConfigurator1.WasEdited += CompositionRuleConfigurator1_WasEdited;
    }

    private void CompositionRuleConfigurator1_WasEdited(object sender, EventArgs e)
    {
      OnWasEdited();
    }

    private void OptionsPanel1_WasEdited(object sender, EventArgs e)
    {
      OnWasEdited();
    }

    #region Working QS
    /// <summary>
    /// LADRLib: A reference to the QuantSetup that is being edited by this control.
    /// </summary>
    /// <param name="QuantSetup"></param>
    public void SetWorkingQS(QuantSetup QuantSetup)
    {

      // Passing the instance that is already loaded skips re-syncing and child-panel setup, but
      // UpdateGUI still runs. Passing null clears WorkingQS and still passes null on to the
      // composition-rule configurator and the AAS tuning panel.
      if (WorkingQS != QuantSetup)
      {
        WorkingQS = QuantSetup;

        if (WorkingQS != null)
        {
          // Called on the argument, which is the same instance as the newly assigned WorkingQS.
          QuantSetup.SetStoichFormulaEffectiveNames();
          // set the options
          switch (EditingTarget)
          {
            // For the Profile target, the setup is checked against the profile only; for Project,
            // against both profile and project. Any other target skips this step.
            case LADRlib.Misc.Target.Profile:
              {
                WorkingQS.CheckAndUpdateQSPropertiesInProfile(WorkingProfile);
              }
              break;
            case LADRlib.Misc.Target.Project:
              {
                WorkingQS.CheckAndUpdateQSPropertiesInProject(WorkingProfile, WorkingProject);
              }
              break;
          }
        }

        // Every time a different non-null setup is loaded, ShowAllStandards is set back to false.
        if (WorkingQS != null)
          ShowAllStandards = false;

        // set up the options panel for the working QS
        if (WorkingQS != null)
        {
          // Defaults come from WorkingProfile.Options, so a profile must already be set before a
          // non-null setup is loaded.
          optionsPanel1.InitControlToModularOptions(WorkingQS.QuantOptions, LADRlib.Util.ModularOptionDefaults.GetQuantSetupDefaults(WorkingProfile.Options),
            "Load QS Defaults from Profile");
        }

        // The composition-rule configurator receives the new setup even when it is null.
        compositionRuleConfigurator1.SetWorkingQS(WorkingQS);
        
        // set up the AAS tuning panel for the working QS
        aasTuneQSPanel1.SetWorkingQS(WorkingQS);
      }

      // Refreshes the controls from WorkingQS on every call, including when the setup did not
      // change.
      UpdateGUI();
    }
    #endregion
    #endregion

    #region Objects Update on Tab Change
    /// <summary>
    /// These three applicability controls push their values into the setup as soon as they change,
    /// rather than waiting for some later point.
    /// </summary>
    private void NudApp_Formula_Tolerance_ValueChanged(object sender, EventArgs e)
    {
      UpdateObjects();
    }
    private void CboApp_ApplicabilityType_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateObjects();
    }
    private void TbApp_ByFormula_TextChanged(object sender, EventArgs e)
    {
      UpdateObjects();
    }
    #endregion

    /// <summary>
    /// LorsaNor: This method should be called when ValueChanged events from the GUI occur.
    /// The Working objects are then updated based on the information currently in the GUI.
    /// </summary>
    private void UpdateObjects()
    {
      // With no setup there is nothing to write to, so the control hides itself and stops.
      if (WorkingQS == null)
      {
        this.Visible = false;
        return;
      }

      // In view-only mode nothing is written and WasEdited is not raised.
      if (ViewOnly == true)
        return;

      #region General Tab
      // Only the controls on the selected tab are read. A value changed on another tab reaches the
      // setup only when UpdateObjects runs while that tab is selected.
      if (tcQSMain.SelectedTab == tpGeneral)
      {
        // Renaming goes through the profile's setup collection or the project, depending on
        // EditingTarget, rather than assigning UniqueName directly.
        switch (EditingTarget)
        {
          case LADRlib.Misc.Target.Profile:
            WorkingProfile.QuantificationSetups.UpdateName(WorkingQS.UniqueName, tbUniqueName.Text);
            break;
          case LADRlib.Misc.Target.Project:
            WorkingProject.RenameQS(WorkingQS.UniqueName, tbUniqueName.Text);
            break;
        }

        WorkingQS.MineralName = tbMineralName.Text;
        WorkingQS.Notes = tbNotes.Text;
        WorkingQS.EnableTraceElementQuant = cbGen_EnableTraceElement.Checked;
        WorkingQS.EnableUPbDating = cbGen_EnableUPb.Checked; ;
        WorkingQS.EnableQuantRatios = cbGen_EnableRatioQuant.Checked; ;
      }
      #endregion
      #region Quant Traces Tab
      if (tcQSMain.SelectedTab == tpTraces)
      {
        #region Calibrate and Quantify
        // if one or fewer internal standards are defined, use the selected quant method
        if (WorkingQS.GetAllInternalStandardsForTraceElements().Count <= 1)
        {
          // The combo index selects the type: 0 gives IS and 1 gives NORM_IS. An index of -1, when
          // nothing is selected, falls to the default case and leaves the current type unchanged.
          switch (comboBox1.SelectedIndex)
          {
            case 0:   // internal standard
              WorkingQS.QuantCalculationType = QuantCalcType.IS;
              break;
            case 1:   // normalisation
              WorkingQS.QuantCalculationType = QuantCalcType.NORM_IS;
              break;
            case 2:
              WorkingQS.QuantCalculationType = QuantCalcType.NORM;
              break;
            default:
              break;
          }
        }
        else
        {
          // force internal standard
          WorkingQS.QuantCalculationType = QuantCalcType.IS;
        }

        // The normalisation total is written from the text box whichever calculation type was
        // chosen.
        WorkingQS.NormCalculationTotalValue.Set(textBox1.Text);
        #endregion
        #region Options
        // Three laser-parameter masks follow, for down-hole fractionation, calibration and
        // secondary standards. Each is set from its own group of five checkboxes (spot size,
        // repetition rate, fluence, ablation type and scan rate), so the three can differ.
        WorkingQS.ApplySecondaryStandardCorrections = cbTraces_SecStds.Checked;
        WorkingQS.ApplyDownHoleFractionationCorrection = cbTraces_DownHole.Checked;

        // Down-Hole Fractionation Mask
        WorkingQS.DownHoleFractLaserParamsMask.CompareSpotSize = cbTraces_DHGroup_SpotSize.Checked;
        WorkingQS.DownHoleFractLaserParamsMask.CompareRepRate = cbTraces_DHGroup_RepRate.Checked;
        WorkingQS.DownHoleFractLaserParamsMask.CompareFluence = cbTraces_DHGroup_Fluence.Checked;
        WorkingQS.DownHoleFractLaserParamsMask.CompareTypeOfAblation = cbTraces_DHGroup_Type.Checked;
        WorkingQS.DownHoleFractLaserParamsMask.CompareScanRate = cbTraces_DHGroup_ScanRate.Checked;
        
        // Calibration Mask
        WorkingQS.CalibrationLaserParamsMask.CompareSpotSize = cbTraces_CalGroup_SpotSize.Checked;
        WorkingQS.CalibrationLaserParamsMask.CompareRepRate = cbTraces_CalGroup_RepRate.Checked;
        WorkingQS.CalibrationLaserParamsMask.CompareFluence = cbTraces_CalGroup_Fluence.Checked;
        WorkingQS.CalibrationLaserParamsMask.CompareTypeOfAblation = cbTraces_CalGroup_Type.Checked;
        WorkingQS.CalibrationLaserParamsMask.CompareScanRate = cbTraces_CalGroup_ScanRate.Checked;
        
        // Sec Std Mask
        WorkingQS.SecondaryStandardsLaserParamsMask.CompareSpotSize = cbTraces_SSGroup_SpotSize.Checked;
        WorkingQS.SecondaryStandardsLaserParamsMask.CompareRepRate = cbTraces_SSGroup_RepRate.Checked;
        WorkingQS.SecondaryStandardsLaserParamsMask.CompareFluence = cbTraces_SSGroup_Fluence.Checked;
        WorkingQS.SecondaryStandardsLaserParamsMask.CompareTypeOfAblation = cbTraces_SSGroup_Type.Checked;
        WorkingQS.SecondaryStandardsLaserParamsMask.CompareScanRate = cbTraces_SSGroup_ScanRate.Checked;
      #endregion
        #region Update stoichiometry data and element names
        // Refreshes effective stoichiometry names after trace settings change; SetWorkingQS makes
        // the same call when a setup is loaded.
        WorkingQS.SetStoichFormulaEffectiveNames();
        #endregion
      }
      #endregion
      #region Dating Tab
      if (tcQSMain.SelectedTab == this.tpUPb)
      {
        #region 207/235 Computing
        // A checked box selects Computed for 207/235; an unchecked box selects Measured.
        WorkingQS.UPbDatingOptions.CalcOptionPb207U235 = cbUseComputed207235.Checked ? LADRlib.Analysis.MassFilteringOption.Computed : LADRlib.Analysis.MassFilteringOption.Measured;
        #endregion
        #region Down-Hole Fractionation Mask
        // The dating down-hole mask belongs to UPbDatingOptions and is separate from the
        // trace-element down-hole mask set on the traces tab.
        WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareSpotSize = cbUPb_DownHole_SpotSize.Checked;
        WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareRepRate = cbUPb_DownHole_RepRate.Checked;
        WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareFluence = cbUPb_DownHole_Fluence.Checked;
        WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareTypeOfAblation = cbUPb_DownHole_Type.Checked;
        WorkingQS.UPbDatingOptions.DownHoleFractLaserParamsMask.CompareScanRate = cbUPb_DownHole_ScanRate.Checked;
        #endregion
        #region Common Lead
        // Common-lead settings are written before ratio names are checked against the project.
        UpdateCommonLeadObject();
        #endregion
        #region Update all names to match project
        // Checks the dating ratios against the current project once the dating options have been
        // written.
        WorkingQS.UPbDatingOptions.CheckRatiosAgainstProject(WorkingProject);
        #endregion
      }
      #endregion
      #region Ratio Quant Tab
      if (tcQSMain.SelectedTab == tpRatios)
      {
        #region Options
        // Ratio quantification has its own correction flags and a single laser-parameter mask, all
        // independent of the trace-element settings.
        WorkingQS.RatiosToQuantify.ApplySecondaryStandardCorrections = cbRations_UseSecStdCorrections.Checked;
        WorkingQS.RatiosToQuantify.ApplyDownHoleCorrections = cbRations_CorrectDownHoleFract.Checked;
        WorkingQS.RatiosToQuantify.LaserParamsMask.CompareSpotSize = cbRations_GroupQuant_SpotSize.Checked;
        WorkingQS.RatiosToQuantify.LaserParamsMask.CompareRepRate = cbRations_GroupQuant_RepRate.Checked;
        WorkingQS.RatiosToQuantify.LaserParamsMask.CompareFluence = cbRations_GroupQuant_Fluence.Checked;
        WorkingQS.RatiosToQuantify.LaserParamsMask.CompareTypeOfAblation = cbRations_GroupQuant_Type.Checked;
        WorkingQS.RatiosToQuantify.LaserParamsMask.CompareScanRate = cbRations_GroupQuant_ScanRate.Checked;
        #endregion
      }
      #endregion
      #region Filtering Tab
      if (tcQSMain.SelectedTab == tpFiltering)
      {
        // A checked box selects Computed for the 235/238 filtering; an unchecked box selects
        // Measured. The count-rate threshold is converted from the up-down control's decimal to a
        // double.
        WorkingQS.MassFilteringU235U238 = cbCompute238from235.Checked ? LADRlib.Analysis.MassFilteringOption.Computed : LADRlib.Analysis.MassFilteringOption.Measured;
        WorkingQS.MassFilteringU235U238_AutoCountRate = (double)nudU238CountRateThreshold.Value;
      }
      #endregion
      #region Applicability Tab
      if (tcQSMain.SelectedTab == tpApplicability)
      {
        // Index 0 gives Always, 1 Never, 2 Formula and 3 Composition. The formula text and
        // tolerance percentage are written only for index 2, so choosing another style leaves the
        // previously stored formula values in place. An index of -1 changes nothing.
        switch (cboApp_ApplicabilityType.SelectedIndex)
        {
          case 0: // default        
            WorkingQS.Applicability.AppStyle = QSApplicabilityStyle.Always;
            break;
          case 1: // name only
            WorkingQS.Applicability.AppStyle = QSApplicabilityStyle.Never;
            break;
          case 2: // name and formula
            WorkingQS.Applicability.AppStyle = QSApplicabilityStyle.Formula;
            WorkingQS.Applicability.ChemicalFormula = tbApp_ByFormula.Text;
            WorkingQS.Applicability.FormulaTolerance_pc = (double)nudApp_Formula_Tolerance.Value;
            break;
          case 3: // always applies to any sample
            WorkingQS.Applicability.AppStyle = QSApplicabilityStyle.Composition;
            break;
        }
      }
      #endregion

      // Runs after every update, whichever tab was written.
      WorkingQS.TrimAllNames();

      // While the form is saving and closing, the setup is still updated but no edit notification
      // is raised.
      if (IsFormSavingAndClosing == false)
        OnWasEdited();
    }

    #region GUI and Tables
    /// <summary>
    /// Each panel or table fills the height left below its tab's group box, minus a 24-pixel
    /// margin. For example, a 600-pixel tab with a group box ending at 200 gives a height of 376.
    /// The three trace tables are sized to stop 12 pixels before the group box to their right.
    /// </summary>
    public void LayoutGUI()
    {
      optionsPanel1.Height = tpGeneral.Height - gbQSGeneral.Bottom - 24;
      tcTraceQuant.Height = tpTraces.Height - gbTraceQuantOptions.Bottom - 24;
      olvUPb_Standards.Height = tpUPb.Height - gbUPbOptions.Bottom - 24;
      tabControl1.Height = tpRatios.Height - gbQuantRatioOptions.Bottom - 24;

      olvQSTable_CalStds.Width = gbTraces_GroupCal_GroupBox.Left - 12;
      olvQSTable_SecStds.Width = gbTraces_SecStdGroup_GroupBox.Left - 12;
      olvDownHole.Width = groupBox5.Left - 12;
    }
    #endregion
  }
}
