using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using LADRlib.Misc;
using System.Linq;

namespace LADRlib.SRM
{
    /// <summary>
    /// Represents a single entry in a .RIS (Research Information Systems) file.
    /// </summary>
    [Serializable]
    public class RIS
    {
        /// <summary>
        /// Returns the first value associated with the given tag.
        /// </summary>
        /// <param name="TagString"></param>
        /// <returns></returns>
        public string GetFirstTag(string TagString)
        {
            // Returns the first match in file order, and an empty string when the tag is absent,
            // so a missing tag cannot be told apart from an empty one.
            foreach (RIStag cTag in Tags)
            {
                if (cTag.Tag == TagString)
                {
                    return cTag.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// Gets the list of values associated with the given tag.
        /// </summary>
        /// <param name="TagString"></param>
        /// <returns></returns>
        public List<string> GetTags(string TagString)
        {
            List<string> cList = new List<string>();
            foreach (RIStag cTag in this.Tags)
            {
                if (cTag.Tag == TagString)
                {
                    cList.Add(cTag.Value);
                }
            }
            return cList;
        }

        /// <summary>
        /// Removes all instances of the specified tag from the record.
        /// </summary>
        /// <param name="TagString"></param>
        public void RemoveTags(string TagString)
        {
            // Walks backwards so that RemoveAt does not shift the indices still to be checked.
            for (int i = Tags.Count - 1; i >= 0; i += -1)
            {
                if (Tags[i].Tag == TagString)
                {                    
                    this.Tags.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds the specified tags with the given value.
        /// </summary>
        /// <param name="TagString"></param>
        /// <param name="Values"></param>
        public void AddTags(string TagString, string[] Values)
        {
            // Values that are blank after trimming, or tags outside the known list, are dropped
            // without an error.
            for (int i = 0; i <= Values.GetUpperBound(0); i++)
            {
                RIStag cTag = new RIStag(TagString, Values[i]);
                if (cTag.IsValid)
                {
                    this.Tags.Add(cTag);
                }
            }
        }

        /// <summary>
        /// Gets a short reference to the authors.
        /// </summary>
        /// <returns></returns>
        public string AuthorsShort
        {                        
            get
            {
                // Authors keep the order of their AU lines; three or more are shortened to the
                // first name plus "et. al.".
                List<string> cAuthors = GetTags(RIStag.__AU);
                if (cAuthors.Count == 0)
                {
                    return "";
                }
                else if (cAuthors.Count == 1)
                {
                    return cAuthors[0];
                }
                else if (cAuthors.Count == 2)
                {
                    return cAuthors[0] + " and " + cAuthors[1];
                }
                else
                {
                    return cAuthors[0] + " et. al.";
                }
            }
        }

        /// <summary>
        /// Gets/sets a full reference to the authors.
        /// </summary>
        /// <returns></returns>
        public string AuthorsFull
        {
            get
            {
                string cOut = "";
                foreach (string sAuthor in GetTags(RIStag.__AU))
                {
                    cOut += sAuthor + "; ";
                }
                // Strips the trailing "; " left by the loop, and yields an empty string when there
                // are no authors.
                return cOut.TrimEnd(' ', ';');
            }
            set
            {
                this.RemoveTags(RIStag.__AU);
                // Each piece is trimmed by the RIStag constructor, and empty pieces fail IsValid,
                // so "A; ;B" gives two authors.
                string[] cAuthors = value.Split(';');
                this.AddTags(RIStag.__AU, cAuthors);
            }
        }

        /// <summary>
        /// Gets/sets the year the material was published.
        /// </summary>
        /// <returns></returns>
        public int Year
        {
            get
            {
                string sDate = GetFirstTag(RIStag.__PY);
                // Takes the first four characters as the year, so "2004/05/01/" gives 2004; a
                // shorter value throws and yields 0.
                try { sDate = sDate.Substring(0, 4); }
                catch { return 0;}
                // Non-numeric year text also yields 0, so 0 means "no usable year".
                if (Parsing.TryParseInt(sDate, out int Result)) { return Result;} else { return 0; }
            }
            set
            {
                this.RemoveTags(RIStag.__PY);
                // The year is written back as the bare number, which the getter reads back from
                // its first four characters.
                AddTags(RIStag.__PY, new string[] { value.ToString() });
            }
        }

        /// <summary>
        /// The title of the SRM that is being reported here.
        /// </summary>
        /// <returns></returns>
        public string Title
        {
            get
            {
                return this.GetFirstTag(RIStag.__T1);                
            }
            set
            {
                this.RemoveTags(RIStag.__T1);
                AddTags(RIStag.__T1, new string[] { value });
            }
        }

        /// <summary>
        /// Gets/sets the abbreviation of the journal that the data is published in.  This will start with an abbreviation of the publishing agency.
        /// </summary>
        public string JournalAbbreviation
        {
            get
            {
                return this.GetFirstTag(RIStag.__JO);
            }
            set
            {
                this.RemoveTags(RIStag.__JO);
                this.AddTags(RIStag.__JO, new string[] { value });
            }
        }

        /// <summary>
        /// Loads values from a RIS file on disc.
        /// </summary>
        /// <param name="Filename"></param>
        /// <returns></returns>
        public bool LoadFile(string Filename)
        {            
            string FileContents;
            try
            {
                // Any read failure, such as a missing file or denied access, is reported only as
                // false.
                FileContents = File.ReadAllText(Filename);
            }
            catch
            {
                return false;
            }
            return LoadString(FileContents);
        }

        /// <summary>
        /// Loads from the a string using new lines to indicate whan one line has ended and the following string is the start of a new line.
        /// The string is sent to Split() using "\r\n" and "\n", and empty entries are removed.
        /// </summary>
        /// <param name="RIScontents"></param>
        /// <returns></returns>
        public bool LoadString(string RIScontents)
        {
            // Trimming first keeps blank leading or trailing lines from pushing TY and ER away
            // from the first and last positions.
            RIScontents = RIScontents.Trim();
            // Handles both CRLF and LF line endings; empty lines are dropped and never reach the
            // tag parser.
            string[] RISlines = RIScontents.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            return LoadStrings(RISlines);
        }

        /// <summary>
        /// Loads the file from the array of lines.
        /// </summary>
        /// <param name="FileLines"></param>
        /// <returns></returns>
        public bool LoadStrings(string[] FileLines)
        {
            if (FileLines == null || FileLines.Length == 0) { return false; }
            // The text counts as a single record only if it starts with TY and its last line is
            // ER; otherwise the existing tags stay untouched.
            string FirstLineTag = ParseLineForTag(FileLines[0]);
            string LastLineTag = ParseLineForTag(FileLines[FileLines.GetUpperBound(0)]);
            if (FirstLineTag != RIStag.__TY | LastLineTag != RIStag.__ER)
            {
                return false;
            }

            // Tags are replaced, not merged, once the record shape has been accepted.
            Tags = new List<RIStag>();
            // The loop stops before the last line, and ER lines elsewhere are also skipped, so ER
            // is never stored.
            for (int i = 0; i < FileLines.GetUpperBound(0); i++)
            {
                // Lines with unknown tags or an empty value are discarded instead of failing the
                // load.
                RIStag cTag = new RIStag(ParseLineForTag(FileLines[i]), ParseLineForValue(FileLines[i]));
                if (cTag.IsValid && cTag.Tag != RIStag.__ER)
                {
                    Tags.Add(cTag);
                }
            }
            return true;
        }

        private string ParseLineForTag(string line)
        {
            try
            {
                // RIS lines carry the two-character tag in columns 0 and 1.
                return line.Substring(0, 2);
            }
            catch 
            {
                return "";
            }
        }

        private string ParseLineForValue(string line)
        {
            try
            {
                // The value follows the "XX  - " prefix of six characters; lines that are shorter
                // give an empty value, which IsValid rejects.
                return line.Substring(6);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The lists of tags associated with this RIS reference.
        /// </summary>
        public List<RIStag> Tags = new List<RIStag>();
    }

    /// <summary>
    /// A single element to a .ris file that indicates what the RIS data is.
    /// </summary>
    [Serializable]
    public class RIStag
    {
        /// <summary>
        /// Instantiates an object of the specfied tag and value.
        /// </summary>
        /// <param name="_Tag"></param>
        /// <param name="_Value"></param>
        public RIStag(string _Tag, string _Value)
        {
            // Both tag and value are trimmed on construction, so padding never affects tag
            // matching or the empty-value check.
            Tag = _Tag.Trim();
            Value = _Value.Trim();
        }

        /// <summary>
        /// Returns whether or not this instance is valid (the tag name is a known tag and the tag value is nonempty).
        /// </summary>
        /// <returns></returns>
        public bool IsValid
        {
            get
            {                
                // An empty value makes the tag invalid even when the tag name is known.
                if (this.Value == "") { return false; }
                return RIStagHelper.IsValid(this.Tag);
            }
        }

        /// <summary>
        /// The TYbegins a new reference. This is the only tag required to indicate the start of anew reference. It should appear as the first tag in every reference
        /// </summary>
        public const string __TY = "TY";
        /// <summary>
        /// Indicates additional authors for secondary source data.The AUthor tag is the only tag required to generate an input file.For secondary authors enter one AU per row, 
        /// or separate multiple authors for this and all other add-an-author tags with a semicolon.Use the "Last name", "Initials" format.
        /// </summary>
        public const string __A2 = "A2";
        /// <summary>
        /// Indicates additional authors for tertiary source data. For tertiary authors enter one AU per row, or separate multiple authors for this and all other add-an-author 
        /// tags with a semicolon. Use the "Last name", "Initials" format.
        /// </summary>
        public const string __A3 = "A3";
        /// <summary>
        /// Indicates additional authors for quarternary source data.For quarternary authors enter one AU per row, or separate multiple authors for this and all other 
        /// add-an-author tags with a semicolon.Use the "Last name", "Initials" format.
        /// </summary>
        public const string __A4 = "A4";
        /// <summary>
        /// Abstracts should be limited to 280 words, if any database imports a larger abstract it will truncate it in the middle. Only one tag for the whole abstract, paste the 
        /// whole thing on one line, no line breaks within the abstract.
        /// </summary>
        public const string __AB = "AB";
        /// <summary>
        /// Author's address should be included for any and all authors, if no address is available leave blank.The format should be "Department, Institution, City, State(or province), Zip(or postal code),
        /// Country". Separate multiple authors with a semi-colon. For foreign characters, use the br(V) format as given for J2 and so forth below. 
        /// </summary>
        public const string __AD = "AD";
        /// <summary>
        /// Accession Number for citation record. If this Ris were imported into a database, This would become part of the unique Accession Number for the citation. If not included 
        /// in the file, the database imports would provide an Accession number on the import.
        /// </summary>
        public const string __AN = "AN";
        /// <summary>
        /// The name of author of the reference. or if it's a collection of author. The AUthor tag is the only tag required to generate an input file.The format is “Last name”, “first name”. 
        /// If you only have initials put them after the last name.
        /// </summary>
        public const string __AU = "AU";
        /// <summary>
        /// Use C1 for actual custom content which will be customized by third parties.This type of custom field is to used to convey special information 
        /// from the bibliographic entry that cannot be captured by the currently defined fields.
        /// </summary>
        public const string __C1 = "C1";
        /// <summary>
        /// Use C2 for all citation content which will be map directly to pre-defined fields in a database.It is not to be used to put data in as a free text option.
        /// C2 is not supported by EndNote reference management software.
        /// </summary>
        public const string __C2 = "C2";
        /// <summary>
        /// Use C3 for actual custom content which will be customized by third parties. This type of custom field is to used to convey special information from 
        /// the bibliographic entry that cannot be captured by the currently defined fields.
        /// </summary>
        public const string __C3 = "C3";
        /// <summary>
        /// Use C4 for custom content which will be customized by third parties by mapping to pre-defined fields in a database.It is not to be used to put 
        /// data in as a free text option. C4 is not supported by EndNote reference management software.
        /// </summary>
        public const string __C4 = "C4";
        /// <summary>
        /// Use C5 for custom content which will be customized by third parties by mapping to pre-defined fields in a database. It is not to be used to put data in as 
        /// a free text option.C5 is not supported by EndNote reference management software.
        /// </summary>
        public const string __C5 = "C5";
        /// <summary>
        /// Use C6 for custom content which will be customized by third parties by mapping to pre-defined fields in a database.It is not to be used to put data in as a 
        /// free text option.C6 is not supported by EndNote reference management software.
        /// </summary>
        public const string __C6 = "C6";
        /// <summary>
        /// Use C7 for actual custom content which will be customized by third parties. This type of custom field is to used to convey special information from the 
        /// bibliographic entry that cannot be captured by the currently defined fields.C7 is not supported by EndNote reference management software.
        /// </summary>
        public const string __C7 = "C7";
        /// <summary>
        /// Use C8 for custom content which will be customized by third parties by mapping to pre-defined fields in a database.It is not to be used to put data in as a 
        /// free text option.C8 is not supported by EndNote reference management software.
        /// </summary>
        public const string __C8 = "C8";
        /// <summary>
        /// Caption associated with the illustration for NTRDUG AV.Any information that accompanies nontext elements, such as FIGURE captions for figures, ARTWORK 
        /// captions for tables, and INCENTIVE captions for maps or other graphic representations of aggregate information would use the captions field.Captions for 
        /// supplementary materials and art from non-NLM databases are provided in this field.
        /// </summary>
        public const string __CA = "CA";
        /// <summary>
        /// Call number associated with a book.
        /// </summary>
        public const string __CN = "CN";
        /// <summary>
        /// The city or geographic location of the conference.The format should be "City, State (or province), 
        /// Country", or the location of the sponsoring body if not conferece location can be determined.
        /// </summary>
        public const string __CY = "CY";
        /// <summary>
        /// Creation date. In EndNote, this is the same field as Date Created in the Date is tag.However, if you want 
        /// to keep the creation date of a reference separate from the date created in the database, create a DA tag 
        /// and enter the creation date using the following format: YYYY/MM/DD/si.It should be “creation date of
        /// citation in the external system”.
        /// </summary>
        public const string __DA = "DA";
        /// <summary>
        /// Name of the database the reference was found in.For online references please provide the name of the database or site (Like Google, or NLM
        /// </summary>
        public const string __DB = "DB";
        /// <summary>
        /// Indicates the DOI(Digital 0bject Identifier) associated with the referenced work and typically will include a link to landing page (typically an abstract or summary of the article).
        /// The DOI should be formatted as doi:[DOI Suffix] and not include the Digital Object Identifier (http://dx.doi.org). The DOI system added language to their guidelines that only 
        /// underscores should be used for the DOI Suffix and not  slashes therefore it is recommended that underscores should be used consistantly in all cases. if you need to convert, please 
        /// create a DO tag and enter the DOI using the following format: doi:10.1153/example_xxxx
        /// </summary>
        public const string __DO = "DO";
        /// <summary>
        /// Ok to Publish flag for ProMED-mail citations.
        /// </summary>
        public const string __DP = "DP";
        /// <summary>
        /// End Page for an article, the last page for a range, or the total number of pages if you just have 1, something else goes here.
        /// </summary>
        public const string __EP = "EP";
        /// <summary>
        /// Edition.
        /// </summary>
        public const string __ET = "ET";
        /// <summary>
        /// The issue number for a journal article. 
        /// </summary>
        public const string __IS = "IS";
        /// <summary>
        /// The alternate title for a secondary pubication of a law journal. (i.e. a law journal with a different abbreviation.
        /// </summary>
        public const string __J2 = "J2";
        /// <summary>
        /// Enter key word for search. This tag is repeatable. Please use a separate line for each keyword.
        /// </summary>
        public const string __KW = "KW";
        /// <summary>
        /// Use L1 to indicate the link to a PDF for a particular reference field.There might be instances where links to multiple PDFs need to be included in the RIS file.
        /// Enter file attachment for secondary source - Part 1. As many as ten(L1-L9) file attachments will be supported.The resource is assumed to be in Adobe PDF format unless the extension is different. 
        /// It is expected that the PDF file will be on the same website as the abstracting and indexing information, if this is not the best strategy create a file attachment to the PDF file.
        /// If you are using file attachments you should also consider using the M3 tags to specifically indicate the data type and then the L1 would be the best place 
        /// for the link to the actual data file.
        /// </summary>
        public const string __L1 = "L1";
        /// <summary>
        /// Use L4 to indicate the link to a graphics file, which would normally be Figure 1, however if you don't scan in all of the illustrations for a particular title, but you have 
        /// provided this link and most journals don't have more than 3 illustrations (figure; L4-FIG1,L4-FIG2,etc) then 9 should be enough for most purposes. First illustration.
        /// </summary>
        public const string __L4 = "L4";
        /// <summary>
        /// Use LA to indicate the language the article is written in it might be different than the language the journal is published in.
        /// NTIS recommends that this field label be paired with the OL tag defining the References language code, "LA" is preceded by "OL".Who can use this field? NTIS producing 
        /// organizations using the "Enhanced Citation Record" - i.e.field mapped data of title "llin" and beyond and "OL" are required data elements for this record type.
        /// </summary>
        public const string __LA = "LA";
        /// <summary>
        /// Use LB to indicate the link to a graphics file, which would normally be Figure 2, however if you don't scan in all of the illustrations 
        /// for a particular title, but you have provided this link and most journals don't have more than 3 illustrations (figure; L4-FIG1,L4-FIG2,etc) then 9 should be enough 
        /// for most purposes. Second illustration.
        /// </summary>
        public const string __LB = "LB";
        /// <summary>
        /// Use M1 as many times as needed to clarify that the data link in either the L1 or L4 fields is to a multimedia file. Multimedia or alternate form name. NTIS requires/recommends 
        /// that this field label be paired with the M3 field - M3 is a controlled vocabulary for referencing multimedia file formats, "M1" is preceded by "M3". 
        /// </summary>
        public const string __M1 = "M1";
        /// <summary>
        /// Use M3 as many times as needed to clarify the multimedia type as a controlled vocabulary. Multimedia or alternate format type form. NTIS requires/recommends 
        /// that this field label be paired with the controlling M1 field and correlates one for one with the link to connection, "M3" is preceded by "M1". NTIS requires/recommends 
        /// that the controlled vocabulary be from the following list ; ;audio, image, link, text, video, other.
        /// </summary>
        public const string __M3 = "M3";
        /// <summary>
        /// Notes associated with an entry in long form free text. Use as many subsequent rows as necessary. Maximum of 20 rows for printed copy.
        /// </summary>
        public const string __N1 = "N1";
        /// <summary>
        /// The Exchange can include NTIS Vol. ##: WV-Q #/#-#-#### NTIS field label requires/recommends that the May contain 1 to 16 alphanumeric characters.
        /// </summary>
        public const string __NV = "NV";
        /// <summary>
        /// Original publication. This field is used for records that are reprinted for some reason, but have a IC or IP accession Number. In these cases there was to have 
        //  been an information product of some kind. If you have a IP tag then you would also put the page numbers of the information product that this record came from.
        //  The unique element (if any) of the SO field of not existing as a standalone item, those few unique data elements being provided in the Edition, Document Q, and C field labels 
        //  for the reprinted at NTIS citation.; ;The NTIS® recommended format for this field label is, where ":" is a separator and separates the accession number from 
        //  the unique identifier proper.The hyphen in PBxxx-xxx is required at this location. Example: NTIS_AccNum:PBxxx:xxx-detail. NTIS recommends that each unique SO 
        //  collection be represented by its own field label. The detailed composition will vary from collection to collection pursuant to the attached.
        /// </summary>
        public const string __OP = "OP";
        /// <summary>
        /// NTIS® requires this field label and requires that this field label be paired with "PB" field label – "PB" is preceded by "PX." NTIS requires/recommends that the Data 
        /// c contain 8 to 12 printable characters consisted of upper case alphabetic, numeric and select special characters.NTIS prefix /suffix - careful pre-modifier - 
        /// ;ENT_PB:LAC-CG-DRU-006; ;NTIS® prefix /suffix - careful pre-modifier - ;PB2006-109844;ENT_PB:LAC-CG-DRU-006 
        /// </summary>
        public const string __PB = "PB";
        /// <summary>
        /// Publication year YYYY/MM/DD/si.Format "YYYY/MM/DD/si" si - season indicator, useful for special editions.
        /// </summary>
        public const string __PY = "PY";
        /// <summary>
        /// Notes are no longer to be put at the beginning or end of the file, althogh previously sites made it correctly, and it worked for many years, the Reference Information Standards Council Best Practices Guidelines, 
        /// designates notes as “a place to handle miscellaneous citation attributes that do not fit into any other defined fields.”It's their opinion that notes should be used for these special cases at the origination of the reference.
        /// </summary>
        public const string __RI = "RI";
        /// <summary>
        /// NTIS providing organizations are to use their own internal record reference representation(which may or may not appear on any physical copy of the NTIS producing organization's products).
        /// </summary>
        public const string __RN = "RN";
        /// <summary>
        /// Reprint status. NTIS recommends that this field label be paired with the OP tag which defines the original publication, "RP" is preceded by "OP". Values include; in file, not in file, on request
        /// </summary>
        public const string __RP = "RP";
        /// <summary>
        /// Section.
        /// </summary>
        public const string __SE = "SE";
        /// <summary>
        /// The publishing industry recognizes as the official source of the unique citation number of a serial publication - referred to by NTIS as the "Universal Source Reference 
        /// Number"; ;ITEM: non-repeatable 8 -encoding: non-hyphenated, Example: 34720766 uniqueness: encouraged: authority:bibliographic file reference rules for that system.
        /// </summary>
        public const string __SN = "SN";
        /// <summary>
        /// Starting Page for an article.Page number when just using a single page number or abstract number or database number.
        /// </summary>
        public const string __SP = "SP";
        /// <summary>
        /// Also new subports.Here we would put the subject index term, the subject index term always gets put in the ST tag as a keyword, and the subheadings get put in the XS tags (repeatable).
        /// </summary>
        public const string __ST = "ST";
        /// <summary>
        /// Journal title or conference proceedings title or sponsoring agency.Format Journal abbreviation.Abbreviation that is part of the master file.
        /// </summary>
        public const string __JO = "JO";
        /// <summary>
        /// Title should be in sentance case only.If an individual will be indexing the full ris dump then Sentance case should be used.
        /// </summary>
        public const string __T1 = "T1";
        /// <summary>
        /// Secondary title.
        /// </summary>
        public const string __T2 = "T2";
        /// <summary>
        /// Technical report number. There would be multiple instances of this field (T3) for some electronic conferences where the conference as well as the online version was 
        /// reported here.
        /// </summary>
        public const string __T3 = "T3";
        /// <summary>
        /// Title should be in sentance case only.If an individual will be indexing the full ris dump then Sentance case should be used.
        /// </summary>
        public const string __TA = "TA";
        /// <summary>
        /// Title of secondary title - typically the journal title.In some cases this field is repeated, and is used to report both the print version of the conference where
        /// the presentation was originally given, as well as the online location of the results.
        /// </summary>
        public const string __TT = "TT";
        /// <summary>
        /// DIGITAL VERSION NTIS Accession /DOI / URL should be written to this tag / field. Full text link for secondary source. NTIS: DIGITAL VERSION NTIS Accession / DOI/ URL should be written to this tag/field.
        /// </summary>
        public const string __UR = "UR";
        /// <summary>
        /// Volume number of a journal, or of a multivolume work.
        /// </summary>
        public const string __VL = "VL";
        /// <summary>
        /// Additional information about an entry to be included as footnote information. Examples are:; ("Prepared in cooperation with...", "Prepared under contract for the Institute of Building Technology and Safety",
        /// "Available as Report No. XXX from U.S.Department of Transportation, Federal Aviation Administration, Office of Aviation Medicine, Washington D.C.")
        /// </summary>
        public const string __Y2 = "Y2";
        /// <summary>
        /// End of reference. This is the last tag of every reference.
        /// </summary>
        public const string __ER = "ER";

        /// <summary>
        /// The tag.
        /// </summary>
        public string Tag;

        /// <summary>
        /// The value associated with this tag.
        /// </summary>
        public string Value;

        /// <summary>
        /// Creates an empty instance of this class.
        /// </summary>
        public RIStag()
        {
        }
    }

    /// <summary>
    /// A helper class for RIS tags.
    /// </summary>
    public static class RIStagHelper
    {        
        /// <summary>
        /// Returns whether or not the provided string is a valid value within the realm of RIS tags.  The tag must be non-blank and defined for the function to return True.
        /// </summary>
        /// <param name="Tag"></param>
        /// <returns></returns>
        public static bool IsValid(string Tag)
        {
            // Matching is exact and case-sensitive, so "ty" is not accepted as TY.
            if (ValidTags.Contains(Tag)) { return true; }
            return false;
        }

        /// <summary>
        /// The set of all valid RIS tags.
        /// </summary>
        /// <returns></returns>
        public static List<string> ValidTags
        {
            get
            {
                // A new list is built on every access; callers that change it do not affect later
                // validation.
                return new List<string>()
                {
                    RIStag.__TY,
                    RIStag.__A2,
                    RIStag.__A3,
                    RIStag.__A4,
                    RIStag.__AB,
                    RIStag.__AD,
                    RIStag.__AN,
                    RIStag.__AU,
                    RIStag.__C1,
                    RIStag.__C2,
                    RIStag.__C3,
                    RIStag.__C4,
                    RIStag.__C5,
                    RIStag.__C6,
                    RIStag.__C7,
                    RIStag.__C8,
                    RIStag.__CA,
                    RIStag.__CN,
                    RIStag.__CY,
                    RIStag.__DA,
                    RIStag.__DB,
                    RIStag.__DO,
                    RIStag.__DP,
                    RIStag.__EP,
                    RIStag.__ET,
                    RIStag.__IS,
                    RIStag.__J2,
                    RIStag.__KW,
                    RIStag.__L1,
                    RIStag.__L4,
                    RIStag.__LA,
                    RIStag.__LB,
                    RIStag.__M1,
                    RIStag.__M3,
                    RIStag.__N1,
                    RIStag.__NV,
                    RIStag.__OP,
                    RIStag.__PB,
                    RIStag.__PY,
                    RIStag.__RI,
                    RIStag.__RN,
                    RIStag.__RP,
                    RIStag.__SE,
                    RIStag.__SN,
                    RIStag.__SP,
                    RIStag.__ST,
                    RIStag.__JO,
                    RIStag.__T1,
                    RIStag.__T2,
                    RIStag.__T3,
                    RIStag.__TA,
                    RIStag.__TT,
                    RIStag.__UR,
                    RIStag.__VL,
                    RIStag.__Y2,
                    RIStag.__ER
                };
            }            
        }
    }
}
