using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using LADRlib.Util;

namespace LADRlib.DataIO
{
    /// <summary>
    /// One instrument data file of a project: its raw contents, the format it is read in and, for
    /// each entry (FileTemplate) found in it, the name of the timing template assigned to that entry
    /// and the gap in whole seconds inserted after it. The contents are kept, so the data can be
    /// loaded again without the original file.
    /// </summary>
    [Serializable]
    public class DataFile : IComparable<DataFile>
    {
        private string _Filename = "";
        private DataFileFormats _ExpectedFormat = DataFileFormats.Unknown;
        private DataFileLoadingOptions _LoadingOptions;
        private byte[] _FileContents = new byte[0];

        /// <summary>
        /// The entries parsed from the contents, kept so that the same FileTemplate objects are
        /// handed out on every call (callers find entries by reference).
        /// </summary>
        [NonSerialized]
        private List<FileTemplate> _Cache_FileTemplates;

        /// <summary>
        /// The file name as loaded, possibly with its path.
        /// </summary>
        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; _Cache_FileTemplates = null; }
        }

        public DataFileFormats ExpectedFormat
        {
            get { return _ExpectedFormat; }
            set { _ExpectedFormat = value; _Cache_FileTemplates = null; }
        }

        public DataFileLoadingOptions LoadingOptions
        {
            get { return _LoadingOptions; }
            set { _LoadingOptions = value; _Cache_FileTemplates = null; }
        }

        /// <summary>
        /// Last write time of the file on disk when it was loaded.
        /// </summary>
        public DateTime FileModifiedTime;

        /// <summary>
        /// Timing template name per entry, by position in the file; "" means none assigned.
        /// </summary>
        public List<string> TimingTemplateNames = new List<string>();

        /// <summary>
        /// Gap in whole seconds between each entry and the next one, by position in the file.
        /// </summary>
        public List<int> TimingGaps = new List<int>();

        /// <summary>
        /// The raw contents. In hybrid serialisation they are saved as separate files instead.
        /// </summary>
        public byte[] FileContents
        {
            get { return _FileContents; }
            set { SetFileContents(value); }
        }

        [XmlIgnore]
        public bool UseHybridSerialization = false;
        public bool ShouldSerializeFileContents() { return !UseHybridSerialization; }

        /// <summary>
        /// Parameterless constructor for XML serialization.
        /// </summary>
        public DataFile() { }

        /// <summary>
        /// Reads the file from disk; throws if it cannot be read.
        /// </summary>
        public DataFile(string Filename, DataFileFormats ExpectedFormat, DataFileLoadingOptions LoadingOptions)
        {
            this._Filename = Filename;
            this._ExpectedFormat = ExpectedFormat;
            this._LoadingOptions = LoadingOptions;
            this._FileContents = Import.ReadDataFile(Filename, ExpectedFormat);
            this.FileModifiedTime = File.GetLastWriteTime(Filename);
        }

        #region Contents

        public byte[] GetFileContents()
        {
            return _FileContents;
        }

        public void SetFileContents(byte[] Contents)
        {
            _FileContents = Contents ?? new byte[0];
            _Cache_FileTemplates = null;
        }

        [XmlIgnore]
        public long FileContentsLength
        {
            get { return _FileContents.Length; }
        }

        public string GetFileContentsAsString()
        {
            return DataFileFormatsHelper.GetCharacterEncoding(ExpectedFormat).GetString(_FileContents);
        }

        /// <summary>
        /// Unchanged text is not written back, so a file that is not text keeps its bytes.
        /// </summary>
        public void SetFileContentsAsString(string Contents)
        {
            if (Contents == null || Contents == GetFileContentsAsString()) { return; }
            SetFileContents(DataFileFormatsHelper.GetCharacterEncoding(ExpectedFormat).GetBytes(Contents));
        }

        #endregion

        #region File templates

        /// <summary>
        /// Parses the contents with the importer of ExpectedFormat. Returns null and a message when
        /// the file cannot be read in that format.
        /// </summary>
        public List<FileTemplate> GetFileTemplates(out string ErrorMessage)
        {
            if (_Cache_FileTemplates == null)
            {
                List<FileTemplate> Templates;
                bool OK;
                try
                {
                    OK = Import.ParseToTemplates(this, out Templates, out ErrorMessage);
                }
                catch (Exception ex)
                {
                    OK = false;
                    Templates = null;
                    ErrorMessage = ex.Message;
                }
                if (OK && (Templates == null || Templates.Count <= 0))
                {
                    OK = false;
                    ErrorMessage = "No data entries found in the file.";
                }
                if (!OK)
                {
                    ErrorMessage = "Unable to read \"" + AspectGetFilename + "\" as " + DataFileFormatsHelper.GetName(ExpectedFormat) + ". " + ErrorMessage;
                    return null;
                }
                foreach (FileTemplate FT in Templates)
                {
                    if (string.IsNullOrEmpty(FT.SourceFilename)) { FT.SourceFilename = AspectGetFilename; }
                }
                while (TimingTemplateNames.Count < Templates.Count) { TimingTemplateNames.Add(""); }
                while (TimingGaps.Count < Templates.Count) { TimingGaps.Add(0); }
                _Cache_FileTemplates = Templates;
            }
            ErrorMessage = "";
            return _Cache_FileTemplates;
        }

        public FileTemplate GetFileTemplate(int Index)
        {
            List<FileTemplate> Templates = GetFileTemplates(out string ErrorMessage);
            if (Templates == null || Index < 0 || Index >= Templates.Count) { return null; }
            return Templates[Index];
        }

        public int GetFileTemplateCount()
        {
            List<FileTemplate> Templates = GetFileTemplates(out string ErrorMessage);
            return Templates == null ? 0 : Templates.Count;
        }

        /// <summary>
        /// Position of the entry in this file, or -1 if it is not one of this file's entries.
        /// </summary>
        public int GetFileTemplateIndex(FileTemplate Template)
        {
            List<FileTemplate> Templates = GetFileTemplates(out string ErrorMessage);
            return Templates == null ? -1 : Templates.IndexOf(Template);
        }

        #endregion

        #region Timing templates and gaps

        public int GetTimingTemplateCount()
        {
            return TimingTemplateNames.Count;
        }

        public string GetTimingTemplateName(int Index)
        {
            return (Index >= 0 && Index < TimingTemplateNames.Count) ? TimingTemplateNames[Index] : "";
        }

        public void SetTimingTemplateName(int Index, string Name)
        {
            while (TimingTemplateNames.Count <= Index) { TimingTemplateNames.Add(""); }
            TimingTemplateNames[Index] = Name ?? "";
        }

        public void RenameTimingTemplate(string OldName, string NewName)
        {
            for (int i = 0; i < TimingTemplateNames.Count; i++)
            {
                if (TimingTemplateNames[i] == OldName) { TimingTemplateNames[i] = NewName; }
            }
        }

        public int GetTimingGap(int Index)
        {
            return (Index >= 0 && Index < TimingGaps.Count) ? TimingGaps[Index] : 0;
        }

        public void SetTimingGap(int Index, int Seconds)
        {
            while (TimingGaps.Count <= Index) { TimingGaps.Add(0); }
            TimingGaps[Index] = Seconds;
        }

        #endregion

        #region List display

        [XmlIgnore]
        public string AspectGetFilename
        {
            get { return Path.GetFileName(Filename); }
        }

        [XmlIgnore]
        public string AspectGetFileFormat
        {
            get { return DataFileFormatsHelper.GetName(ExpectedFormat); }
        }

        [XmlIgnore]
        public string AspectGetFileSize
        {
            get { return Tools.MakePrettySize(FileContentsLength, 1); }
        }

        #endregion

        #region Ordering

        /// <summary>
        /// The order of List&lt;DataFile&gt;.Sort(): files whose first entries both carry an absolute
        /// start time go by that time, all others by name.
        /// </summary>
        public int CompareTo(DataFile Other)
        {
            if (Other == null) { return 1; }
            DateTime A = FirstAbsoluteStartTime();
            DateTime B = Other.FirstAbsoluteStartTime();
            if (A != DateTime.MinValue && B != DateTime.MinValue && A != B)
            {
                return A.CompareTo(B);
            }
            return CompareToAlphabetical(Other);
        }

        public int CompareToAlphabetical(DataFile Other)
        {
            return string.Compare(AspectGetFilename, Other.AspectGetFilename, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Like CompareToAlphabetical, but runs of digits compare by their value, so "run2" comes
        /// before "run10".
        /// </summary>
        public int CompareToNumeric(DataFile Other)
        {
            string A = AspectGetFilename ?? "";
            string B = Other.AspectGetFilename ?? "";
            int i = 0, j = 0;
            while (i < A.Length && j < B.Length)
            {
                int i2 = i, j2 = j;
                bool Digits = char.IsDigit(A[i]) && char.IsDigit(B[j]);
                while (i2 < A.Length && char.IsDigit(A[i2]) == char.IsDigit(A[i])) { i2++; }
                while (j2 < B.Length && char.IsDigit(B[j2]) == char.IsDigit(B[j])) { j2++; }
                string PartA = A.Substring(i, i2 - i);
                string PartB = B.Substring(j, j2 - j);
                int R;
                if (Digits)
                {
                    PartA = PartA.TrimStart('0');
                    PartB = PartB.TrimStart('0');
                    R = PartA.Length != PartB.Length ? PartA.Length.CompareTo(PartB.Length) : string.CompareOrdinal(PartA, PartB);
                }
                else
                {
                    R = string.Compare(PartA, PartB, StringComparison.CurrentCultureIgnoreCase);
                }
                if (R != 0) { return R; }
                i = i2;
                j = j2;
            }
            if (i < A.Length || j < B.Length) { return (A.Length - i).CompareTo(B.Length - j); }
            return CompareToAlphabetical(Other);
        }

        private DateTime FirstAbsoluteStartTime()
        {
            FileTemplate First = GetFileTemplate(0);
            if (First == null || !First.AbsoluteStartTimePresent) { return DateTime.MinValue; }
            try
            {
                return First.GetStartTime();
            }
            catch (FormatException)
            {
                return DateTime.MinValue;
            }
        }

        #endregion
    }
}
