using System.Drawing;
using System.Resources;

namespace LorsaNor
{
    /// <summary>
    /// The icons of LorsaNor_Icons_v1.resx, as Bitmaps.
    /// </summary>
    internal class LorsaNor_Icons_v1
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("LorsaNor.LorsaNor_Icons_v1", typeof(LorsaNor_Icons_v1).Assembly);
                }
                return resourceMan;
            }
        }

        private static Bitmap Get(string Name)
        {
            return (Bitmap)ResourceManager.GetObject(Name);
        }

        internal static Bitmap AAS_32 => Get(nameof(AAS_32));
        internal static Bitmap ActionCancel_24 => Get(nameof(ActionCancel_24));
        internal static Bitmap ActionCancel_32 => Get(nameof(ActionCancel_32));
        internal static Bitmap ActionConfirm_32 => Get(nameof(ActionConfirm_32));
        internal static Bitmap ActionCopy_32 => Get(nameof(ActionCopy_32));
        internal static Bitmap ActionCut_24 => Get(nameof(ActionCut_24));
        internal static Bitmap ActionDelete_24 => Get(nameof(ActionDelete_24));
        internal static Bitmap ActionDelete_32 => Get(nameof(ActionDelete_32));
        internal static Bitmap ActionEdit_32 => Get(nameof(ActionEdit_32));
        internal static Bitmap ActionMerge_24 => Get(nameof(ActionMerge_24));
        internal static Bitmap ActionRedo_32 => Get(nameof(ActionRedo_32));
        internal static Bitmap ActionRevert_32 => Get(nameof(ActionRevert_32));
        internal static Bitmap ActionSelectAll_32 => Get(nameof(ActionSelectAll_32));
        internal static Bitmap ActionUndo_32 => Get(nameof(ActionUndo_32));
        internal static Bitmap AutoSizeColumns_32 => Get(nameof(AutoSizeColumns_32));
        internal static Bitmap AutomaticAction_32 => Get(nameof(AutomaticAction_32));
        internal static Bitmap Blank_16 => Get(nameof(Blank_16));
        internal static Bitmap CheckFalse_32 => Get(nameof(CheckFalse_32));
        internal static Bitmap CheckTrue_32 => Get(nameof(CheckTrue_32));
        internal static Bitmap Colour_24 => Get(nameof(Colour_24));
        internal static Bitmap Colour_32 => Get(nameof(Colour_32));
        internal static Bitmap CopyFromProfile_32 => Get(nameof(CopyFromProfile_32));
        internal static Bitmap CopyToProfile_32 => Get(nameof(CopyToProfile_32));
        internal static Bitmap DecimalsDecrease_32 => Get(nameof(DecimalsDecrease_32));
        internal static Bitmap DecimalsIncrease_32 => Get(nameof(DecimalsIncrease_32));
        internal static Bitmap ESI_32 => Get(nameof(ESI_32));
        internal static Bitmap ErrCritical_24 => Get(nameof(ErrCritical_24));
        internal static Bitmap ErrError_24 => Get(nameof(ErrError_24));
        internal static Bitmap ErrInfo_24 => Get(nameof(ErrInfo_24));
        internal static Bitmap ErrWarning_16 => Get(nameof(ErrWarning_16));
        internal static Bitmap ErrWarning_24 => Get(nameof(ErrWarning_24));
        internal static Bitmap FileNew_32 => Get(nameof(FileNew_32));
        internal static Bitmap FileOpen_32 => Get(nameof(FileOpen_32));
        internal static Bitmap FileSaveAs_32 => Get(nameof(FileSaveAs_32));
        internal static Bitmap FileSave_24 => Get(nameof(FileSave_24));
        internal static Bitmap FileSave_32 => Get(nameof(FileSave_32));
        internal static Bitmap FileTypeCSV_32 => Get(nameof(FileTypeCSV_32));
        internal static Bitmap FileTypePFL_32 => Get(nameof(FileTypePFL_32));
        internal static Bitmap FileTypeTXT_32 => Get(nameof(FileTypeTXT_32));
        internal static Bitmap FileTypeXLSX_32 => Get(nameof(FileTypeXLSX_32));
        internal static Bitmap FileType_LA_32 => Get(nameof(FileType_LA_32));
        internal static Bitmap FilterRemove_32 => Get(nameof(FilterRemove_32));
        internal static Bitmap FontLarger_32 => Get(nameof(FontLarger_32));
        internal static Bitmap FontSmaller_32 => Get(nameof(FontSmaller_32));
        internal static Bitmap GeoStar_32 => Get(nameof(GeoStar_32));
        internal static Bitmap GlobalDrag_32 => Get(nameof(GlobalDrag_32));
        internal static Bitmap GoToBottom_32 => Get(nameof(GoToBottom_32));
        internal static Bitmap GoToDown_32 => Get(nameof(GoToDown_32));
        internal static Bitmap GoToLeftFirst_32 => Get(nameof(GoToLeftFirst_32));
        internal static Bitmap GoToLeft_32 => Get(nameof(GoToLeft_32));
        internal static Bitmap GoToRightLast_32 => Get(nameof(GoToRightLast_32));
        internal static Bitmap GoToRight_32 => Get(nameof(GoToRight_32));
        internal static Bitmap GoToTop_32 => Get(nameof(GoToTop_32));
        internal static Bitmap GoToUp_32 => Get(nameof(GoToUp_32));
        internal static Bitmap Help_32 => Get(nameof(Help_32));
        internal static Bitmap Import_32 => Get(nameof(Import_32));
        internal static Bitmap InterpolationCubic_24 => Get(nameof(InterpolationCubic_24));
        internal static Bitmap InterpolationLinear_24 => Get(nameof(InterpolationLinear_24));
        internal static Bitmap InterpolationNearestNeighbour_24 => Get(nameof(InterpolationNearestNeighbour_24));
        internal static Bitmap LaserLogFiles_32 => Get(nameof(LaserLogFiles_32));
        internal static Bitmap LinkedToProfile_32 => Get(nameof(LinkedToProfile_32));
        internal static Bitmap ListAdd_32 => Get(nameof(ListAdd_32));
        internal static Bitmap ListRemove_24 => Get(nameof(ListRemove_24));
        internal static Bitmap ListRemove_32 => Get(nameof(ListRemove_32));
        internal static Bitmap LogBookCODES_32 => Get(nameof(LogBookCODES_32));
        internal static Bitmap LogBook_32 => Get(nameof(LogBook_32));
        internal static Bitmap LogbookUniversal_32 => Get(nameof(LogbookUniversal_32));
        internal static Bitmap Molecule_16 => Get(nameof(Molecule_16));
        internal static Bitmap Padlock_Locked_32 => Get(nameof(Padlock_Locked_32));
        internal static Bitmap PeriodicTable_32 => Get(nameof(PeriodicTable_32));
        internal static Bitmap PolyOrder_Decrease_24 => Get(nameof(PolyOrder_Decrease_24));
        internal static Bitmap PolyOrder_Increase_24 => Get(nameof(PolyOrder_Increase_24));
        internal static Bitmap RMImport_Glitter_32 => Get(nameof(RMImport_Glitter_32));
        internal static Bitmap RMImport_Iolite_32 => Get(nameof(RMImport_Iolite_32));
        internal static Bitmap RMImport_MaxPlanck_32 => Get(nameof(RMImport_MaxPlanck_32));
        internal static Bitmap SampleType_Background_16 => Get(nameof(SampleType_Background_16));
        internal static Bitmap SampleType_Background_32 => Get(nameof(SampleType_Background_32));
        internal static Bitmap SampleType_CalibrationStandard_16 => Get(nameof(SampleType_CalibrationStandard_16));
        internal static Bitmap SampleType_CalibrationStandard_32 => Get(nameof(SampleType_CalibrationStandard_32));
        internal static Bitmap SampleType_InterferenceStandard_16 => Get(nameof(SampleType_InterferenceStandard_16));
        internal static Bitmap SampleType_InterferenceStandard_32 => Get(nameof(SampleType_InterferenceStandard_32));
        internal static Bitmap SampleType_Map_16 => Get(nameof(SampleType_Map_16));
        internal static Bitmap SampleType_Map_32 => Get(nameof(SampleType_Map_32));
        internal static Bitmap SampleType_SecondaryStandard_16 => Get(nameof(SampleType_SecondaryStandard_16));
        internal static Bitmap SampleType_SecondaryStandard_32 => Get(nameof(SampleType_SecondaryStandard_32));
        internal static Bitmap SampleType_Unknown_16 => Get(nameof(SampleType_Unknown_16));
        internal static Bitmap SampleType_Unknown_32 => Get(nameof(SampleType_Unknown_32));
        internal static Bitmap Search_16 => Get(nameof(Search_16));
        internal static Bitmap Search_32 => Get(nameof(Search_32));
        internal static Bitmap Settings_32 => Get(nameof(Settings_32));
        internal static Bitmap Signals_Hide_32 => Get(nameof(Signals_Hide_32));
        internal static Bitmap Signals_MultiSelectDisabled_32 => Get(nameof(Signals_MultiSelectDisabled_32));
        internal static Bitmap Signals_MultiSelect_32 => Get(nameof(Signals_MultiSelect_32));
        internal static Bitmap Signals_Show_32 => Get(nameof(Signals_Show_32));
        internal static Bitmap Sort_24 => Get(nameof(Sort_24));
        internal static Bitmap Statistics_32 => Get(nameof(Statistics_32));
        internal static Bitmap StatusBad_16 => Get(nameof(StatusBad_16));
        internal static Bitmap StatusBad_24 => Get(nameof(StatusBad_24));
        internal static Bitmap StatusGood_16 => Get(nameof(StatusGood_16));
        internal static Bitmap StatusGood_24 => Get(nameof(StatusGood_24));
        internal static Bitmap StatusGood_32 => Get(nameof(StatusGood_32));
        internal static Bitmap Teledyne_32 => Get(nameof(Teledyne_32));
        internal static Bitmap TelteFenWaiting_Trans_32 => Get(nameof(TelteFenWaiting_Trans_32));
        internal static Bitmap VerticalRange_32 => Get(nameof(VerticalRange_32));
        internal static Bitmap View_32 => Get(nameof(View_32));
        internal static Bitmap ZoomCancel_16 => Get(nameof(ZoomCancel_16));
        internal static Bitmap ZoomCancel_24 => Get(nameof(ZoomCancel_24));
        internal static Bitmap ZoomIn_16 => Get(nameof(ZoomIn_16));
        internal static Bitmap ZoomIn_24 => Get(nameof(ZoomIn_24));
        internal static Bitmap ZoomIn_32 => Get(nameof(ZoomIn_32));
        internal static Bitmap ZoomOptimal_32 => Get(nameof(ZoomOptimal_32));
        internal static Bitmap ZoomOut_16 => Get(nameof(ZoomOut_16));
        internal static Bitmap ZoomOut_32 => Get(nameof(ZoomOut_32));
        internal static Bitmap Zoom_32 => Get(nameof(Zoom_32));
    }
}

/// <summary>
/// The same icons under the global-namespace name that some designer files use.
/// </summary>
internal class LorsaNor_Icons_v1 : LorsaNor.LorsaNor_Icons_v1
{
}
