/*
 * Loads element, valence and natural-isotope tables from three CSV files once, in the static
 * constructor, and serves them through static lookups by atomic number, symbol and name. Element
 * rows are read first into the Elements list and two dictionaries; valence and isotope rows are
 * then attached to those same objects through GetElementDataByZ, so that order of loading must be
 * kept. Separate hard-coded switch tables convert between symbol text, the ElementSymbol enum, Z
 * and 2D table positions without needing the files. Further helpers group isotopes that share an
 * exact mass, build oxide formulas from valence ratios, and write integers as superscript or
 * subscript digits. Any load or parse failure throws from the static constructor, so the type
 * cannot be used at all afterwards.
 */
using LADRlib.Misc;
using LADRlib.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace LADRlib.Chem
{


    /// <summary>
    /// All members are static and share three pieces of state filled by the static constructor: the
    /// Elements list and the two dictionaries built from it. GetElementByZ, GetElementDataByZ and
    /// GetElementDataBySymbol throw when Elements is empty, so a table that produced no valid
    /// element rows fails there rather than returning null.
    /// </summary>
    public static class PeriodicTable
    {
        /// <summary>
        /// Holds one ElementData per accepted row of ElementData.csv, in file order. It is public
        /// and writable, while the dictionaries are filled once; entries added to the list later
        /// are found only by the fallback scans in GetElementDataByZ and GetElementDataBySymbol
        /// after a dictionary miss, and by methods that loop over Elements directly, such as
        /// GetSymbolFromName and GetAllIsotopesToNearestA.
        /// </summary>
        public static List<ElementData> Elements;
        //Concurrent dictionaries are the recommended way of making threadsafe, quickly executing lookup tables where we would otherwise need to loop over a list of items to find
        //a match on some property. When we are streaming in 100s or 1000s of spectra at once, insuring that this lookup runs quickly overall is important
        private static ConcurrentDictionary<int, ElementData> Elements_LookupByZ;
        /// <summary>
        /// Keyed by each element's Symbol as ElementData reports it. Both dictionaries are written
        /// through the indexer, so if two rows share a key the later row replaces the earlier one
        /// in the map while Elements keeps both.
        /// </summary>
        private static ConcurrentDictionary<ElementSymbol, ElementData> Elements_LookupBySymbol;
        /// <summary>
        /// Runs once, before the first use of any member, and loads three files in a fixed order:
        /// elements, then valences, then natural isotopes. The second and third passes find their
        /// element through GetElementDataByZ, which throws on an empty Elements list and reads the
        /// Z dictionary, so the element pass and the dictionary fill must stay ahead of them. An
        /// exception thrown here leaves the type unusable; every later access fails with a
        /// TypeInitializationException wrapping it.
        /// </summary>
        static PeriodicTable()
        {
            // A relative path under a datafiles folder; the valence and isotope files are looked
            // for in the same folder.
            string ElementDataFile = Path.Combine("datafiles", "ElementData.csv");
            string[] FileContent;
            string ErrorMessage;
            // A false return is turned into an exception carrying the loader's ErrorMessage, so a
            // failed load stops initialization instead of leaving an empty table behind.
            if (Tools.SimpleTextFileLoader(ElementDataFile, Encoding.UTF8, out FileContent, out ErrorMessage) == false)
            {
                throw new Exception("Unable to load element data file: " + ElementDataFile + "\nError message: " + ErrorMessage);
            }
            Elements = new List<ElementData>();
            // Starts at index 1 so the header row at index 0 is skipped; GetUpperBound(0) is the
            // last index, so the final row is included. Error messages report i + 1, the 1-based
            // row number in the file, e.g. i = 1 is reported as row 2.
            for (int i = 1; i <= FileContent.GetUpperBound(0); i++)
            {
                // Split on commas with no handling of quotes, so every cell is taken literally.
                string[] Fields = FileContent[i].Split(',');
                // Only rows with exactly four fields are read: Z, name, a third field used only in
                // error messages, and exact mass. Rows with any other count, such as blank lines
                // (which split into one field) or rows whose values hold commas, are skipped
                // without any error.
                if (Fields.GetUpperBound(0) == 3)
                {
                    int _Z;
                    // A Z that cannot be parsed aborts the whole load rather than skipping the
                    // row.
                    if (Parsing.TryParseInt(Fields[0].Trim(), out _Z) == false)
                    {
                        throw new Exception("Error parsing element atomic number (Z) on row: " + (i + 1).ToString());
                    }
                    else
                    {
                        // Accepts 1 to 118, the same range GetSymbolFromZ and GetZFromSymbol
                        // cover; 0 or 119 throws below.
                        if (_Z > 0 && _Z <= 118)
                        {
                            ElementData GetEl = new ElementData();
                            GetEl.Z = _Z;
                            decimal _ExactM; //Exact mass (as smallest Isotope in natural range)
                            if (Parsing.TryParseDecimal(Fields[3].Trim(), out _ExactM) == false)
                            {
                                // The message names the element by the trimmed third field, the
                                // only place that field is used.
                                throw new Exception("Invalid atomic mass (A) defined for element \"" + Fields[2].Trim() + "\" on row: " + (i + 1).ToString());
                            }
                            else
                            {
                                // Accepts exact masses greater than 0 and up to 294 inclusive,
                                // e.g. 0.5 and 294 pass while 0 and 294.1 throw.
                                if (_ExactM > 0 && _ExactM <= 294)
                                {
                                    GetEl.ExactA = _ExactM;
                                }
                                else
                                {
                                    throw new Exception("Invalid atomic mass (A out of range [1-294]) on row: " + (i + 1).ToString());
                                }
                            }
                            // The name is stored trimmed; GetSymbolFromName compares against this
                            // trimmed text ignoring case.
                            GetEl.Name = Fields[1].Trim();
                            // Only rows that pass every check reach the list, so each entry has Z
                            // from 1 to 118 and a positive ExactA.
                            Elements.Add(GetEl);
                        }
                        else
                        {
                            throw new Exception("Unknown element (Z out of range [1-118]) on row: " + (i + 1).ToString());
                        }
                    }
                }
            }
            // The maps are built only after every element row is read, from the finished list;
            // nothing else in the class writes to them, so after the constructor they are only
            // read.
            Elements_LookupBySymbol = new ConcurrentDictionary<ElementSymbol, ElementData>();
            Elements_LookupByZ = new ConcurrentDictionary<int, ElementData>();
            foreach (ElementData El in Elements)
            {
                // Both maps point at the same ElementData objects as the list, so valences and
                // isotopes added later through GetElementDataByZ are seen by every lookup route.
                Elements_LookupBySymbol[El.Symbol] = El;
                Elements_LookupByZ[El.Z] = El;
            }

            //Load Valence data and insert into ElementData array
            ElementDataFile = Path.Combine("datafiles", "ValenceData.csv");
            // FileContent and ErrorMessage are reused for the valence file; the element rows are
            // no longer needed because their data now lives in Elements.
            if (Tools.SimpleTextFileLoader(ElementDataFile, Encoding.UTF8, out FileContent, out ErrorMessage) == false)
            {
                throw new Exception("Unable to load data file: " + ElementDataFile + "\nError message: " + ErrorMessage);
            }
            else
            {
                // As with the element file, index 0 is the header. There is no field-count check
                // here, so every later row, blank ones included, goes through the Z parse and
                // throws if its first cell does not parse.
                for (int row = 1; row <= FileContent.GetUpperBound(0); row++)
                {
                    // Split on commas with no quoting; the number of cells may differ from row to
                    // row.
                    string[] Fields = FileContent[row].Split(',');
                    int Z;
                    if (Parsing.TryParseInt(Fields[0].Trim(), out Z) == false)
                    {
                        throw new Exception("Error parsing valence element atomic number (Z) on row: " + (row + 1).ToString());
                    }
                    else
                    {
                        // Z must match an element already loaded from ElementData.csv; Z = 0 and
                        // unknown values give null here.
                        ElementData GetEl = GetElementDataByZ(Z);
                        //column 2 onwards is where valence is recorded
                        for (int col = 1; col <= Fields.GetUpperBound(0); col++)
                        {
                            int valence;
                            // Blank cells are skipped, so rows may carry empty trailing columns; a
                            // non-blank cell that does not parse as an integer is ignored as well,
                            // with no error.
                            if (Fields[col].Trim().Length > 0)
                            {
                                if (Parsing.TryParseInt(Fields[col].Trim(), out valence))
                                {
                                    // Valences are appended in column order, and a second row for
                                    // the same Z appends more values rather than replacing the
                                    // first row's.
                                    GetEl.Valences.Add(valence);
                                }
                            }
                        }
                    }
                }
            }


            //Load Natural isotope data and insert into ElementData array
            string IsotopeFile = Path.Combine("datafiles", "NaturalIsotopeData.csv");
            // Separate variables hold the isotope file's content and error text, leaving the
            // valence file's variables untouched.
            string[] FileContent2;
            string ErrorMessage2;
            // Same load-or-throw pattern as the other two files.
            if (Tools.SimpleTextFileLoader(IsotopeFile, Encoding.UTF8, out FileContent2, out ErrorMessage2) == false)
            {
                throw new Exception("Unable to load natural isotope data file: " + IsotopeFile + "\nError message: " + ErrorMessage2);
            }
            else
            {
                // Each row after the header describes one natural isotope: Z, a label used only in
                // messages, exact mass, and abundance percent, so each row must carry at least
                // four fields.
                for (int i = 1; i <= FileContent2.GetUpperBound(0); i++)
                {
                    string[] Fields = FileContent2[i].Split(',');
                    int _Z;
                    if (Parsing.TryParseInt(Fields[0].Trim(), out _Z) == false)
                    {
                        // Unlike the element file, an unparseable Z here is never skipped, since
                        // every row after the header is parsed.
                        throw new Exception("Error parsing element atomic number (Z) on row: " + (i + 1).ToString());
                    }
                    else
                    {
                        if (_Z > 0 && _Z <= 118)
                        {
                            // The element must already exist from ElementData.csv; several rows
                            // with the same Z build up that element's isotope list.
                            ElementData GetEl = GetElementDataByZ(_Z);
                            decimal _ExactA;
                            if (Parsing.TryParseDecimal(Fields[2].Trim(), out _ExactA) == false)
                            {
                                throw new Exception("Invalid isotope mass defined for element \"" + Fields[1].Trim() + "\" on row: " + (i + 1).ToString());
                            }
                            else
                            {
                                // Same mass window as the element file: greater than 0 and at most
                                // 294.
                                if (_ExactA <= 0 || _ExactA > 294)
                                {
                                    throw new Exception("Invalid atomic mass (A out of range [1-294]) on row: " + (i + 1).ToString());

                                }
                            }
                            // The isotope's symbol comes from Z through GetSymbolFromZ, not from
                            // the file's label column, so the label cannot change which element an
                            // isotope belongs to.
                            Isotope TempIso = new Isotope(GetSymbolFromZ(_Z), _ExactA);
                            double _Abundance;
                            // Abundance is parsed as a double with no range check, so any value
                            // the parser accepts is stored as given.
                            if (Parsing.TryParseDouble(Fields[3].Trim(), out _Abundance) == false)
                            {
                                throw new Exception("Invalid natural abundance defined for element \"" + Fields[1].Trim() + "\" on row: " + (i + 1).ToString());
                            }
                            else
                            {
                                TempIso.NaturalAbundancePercent = _Abundance;
                            }
                            // Isotopes keep file order within each element.
                            GetEl.Isotopes.Add(TempIso);
                        }
                        else
                        {
                            throw new Exception("Unknown element (Z out of range [1-118]) on row: " + (i + 1).ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method checks a list of Isotope masses to see if any of them are repeating (1 mass12 and 12 12 is an offense, 13 and 12 is not)
        /// If a duplication is detected, the method returns false, along with an error message detailing the offending masses.
        /// Otherwise the method returns TRUE and ErrorMessage is an empty string
        /// </summary>
        /// <param name="MassList">An array or list of masses to check.</param>
        /// <param name="ErrorMessage">An error message, if the method returns false. Otherwise it returns an empty string</param>
        /// <returns></returns>
        public static bool CheckMassUniqueness(Isotope[] MassList, out string ErrorMessage)
        {
            // Null, empty or single-entry lists cannot hold a repeat, so they pass without
            // scanning and still set ErrorMessage to an empty string, as the out parameter
            // requires.
            if (MassList == null || MassList.Length <= 1) { ErrorMessage = ""; return true; }

            // Maps each repeated ExactA to a comma-joined list of every isotope sharing it, one
            // key per repeated mass however many copies it has.
            Dictionary<decimal, string> errorMassList = new Dictionary<decimal, string>();

            // For each entry the whole list is scanned again, so the cost grows with the square of
            // the list length. Entries whose A is 0 never start a scan, but the inner scan
            // compares ExactA only, so such entries can still appear in another entry's group.
            foreach (var Mass in MassList)
            {
                // The ContainsKey test stops the second and later copies of a mass from building
                // the same group again. Example: ExactA values 12, 12, 13 give one scan for 12
                // finding two matches, one scan for 13 finding one, and the second 12 is skipped,
                // leaving the single key 12.
                if (Mass.A != 0 && !errorMassList.ContainsKey(Mass.ExactA))
                {
                    //we're looking for non-zero Masses that aren't already in the list
                    var xList = new List<string>();

                    foreach (var el in MassList)
                    {
                        // The match list includes the outer entry itself, so a mass that occurs
                        // once gives a count of 1 and is not recorded. Decimal equality ignores
                        // trailing zeros, so 12.0 and 12.000 count as the same mass.
                        if (Mass.ExactA == el.ExactA) xList.Add(el.ToString());
                    }

                    if (xList.Count > 1)
                    {
                        //if we've found 2 or more of the same M masses, add a new offence to the offence table
                        errorMassList.Add(Mass.ExactA, String.Join(", ", xList));
                    }
                }
            }
            // Any recorded group makes the whole list fail; the message lists the groups rather
            // than only the first.
            if (errorMassList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Each mass loaded by LADR must have a unique mass number." + Environment.NewLine + Environment.NewLine);

                // At most 21 repeated masses are written out: xCnt is incremented before the test,
                // so the break comes after the 21st line. Example: 25 repeated masses give 21
                // listed lines followed by "...plus 4 more."
                int xCnt = 0;
                foreach (KeyValuePair<decimal, string> x in errorMassList)
                {
                    xCnt = xCnt + 1;
                    // Each line shows the repeated mass followed by the ToString text of every
                    // isotope that shares it.
                    sb.Append(x.Key.ToString() + ": " + x.Value + Environment.NewLine);
                    if (xCnt > 20)
                    {
                        sb.Append(Environment.NewLine + "..." + "plus " + (errorMassList.Count - xCnt).ToString() + " more." + Environment.NewLine);
                        break;
                    }
                }
                // The closing hint is appended whether or not the list was cut short.
                sb.Append("Fix the data file or change the option \"Profile.FileLoading.RejectNonUniqueMasses\" to load this file." + Environment.NewLine + Environment.NewLine);
                ErrorMessage = sb.ToString();
                return false;
            }
            else
            {
                // Reached only when no ExactA was shared by two or more entries.
                ErrorMessage = "";
                return true;
            }
        }



        /// <summary>
        /// Returns the element defined by atomic number Z, or null.
        /// </summary>
        /// <param name="Z">Atomic number (an integer less than 118)</param>
        /// <returns>Isotype, or null</returns>
        public static Isotope GetElementByZ(int Z)
        {
            // Returns the matching ElementData typed as Isotope. Unlike GetElementDataByZ, a
            // dictionary miss returns null at once with no list scan, and Z = 0 gets no special
            // case, which gives the same result because the loader never accepts Z 0.
            if (Elements.Count <= 0)
            {
                throw new Exception("Class PeriodicTable is not initialized yet. Elements list is empty.");
            }
            else
            {
                // The linear scan below runs only if the dictionary was never created; the static
                // constructor always creates it before finishing, so after initialization the
                // dictionary path is taken.
                if (Elements_LookupByZ != null)
                {
                    //return first entry for which Z matches
                    ElementData El;
                    if (Elements_LookupByZ.TryGetValue(Z, out El))
                        return El;
                    return null;
                }
                else
                {
                    //return first entry for which Z matches
                    for (int i = 0; i < Elements.Count; i++)
                    {
                        if (Elements[i].Z == Z)
                        {
                            return Elements[i];
                        }
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the ElementData for Z, or null for Z = 0 and for any Z not found. It tries the Z
        /// dictionary first and, on a miss, scans Elements, which also finds entries added to the
        /// public list after the dictionary was filled. The static constructor calls this while
        /// loading valences and isotopes, so it must work on the partly built table.
        /// </summary>
        public static ElementData GetElementDataByZ(int Z)
        {
            if (Elements.Count <= 0)
            {
                throw new Exception("Class PeriodicTable is not initialized yet. Elements list is empty.");
            }
            else
            {
                // Z = 0 is what GetZFromSymbol returns for an unknown or empty symbol, so it
                // short-circuits to null before any lookup.
                if (Z == 0) return null;
                ElementData El;
                if (Elements_LookupByZ != null && Elements_LookupByZ.TryGetValue(Z, out El)) //tryGetValue bypasses need to check for an exception if the key isn't found
                    return El;
                //return first entry for which Z matches
                for (int i = 0; i < Elements.Count; i++)
                {
                    // The first match in list order wins, so with repeated Z rows the scan and the
                    // dictionary can return different objects.
                    if (Elements[i].Z == Z)
                    {
                        return Elements[i];
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// Same two-step lookup as GetElementDataByZ, keyed by ElementSymbol instead of Z; it
        /// throws on an empty table just as that method does.
        /// </summary>
        public static ElementData GetElementDataBySymbol(ElementSymbol Symbol)
        {
            if (Elements.Count <= 0)
            {
                throw new Exception("Class PeriodicTable is not initialized yet. Elements list is empty.");
            }
            else
            {
                // ElementSymbol.Empty is what GetSymbolFromString and GetSymbolFromZ return for
                // unknown input, so it maps straight to null without searching.
                if (Symbol == ElementSymbol.Empty) return null;
                ElementData El;
                if (Elements_LookupBySymbol != null && Elements_LookupBySymbol.TryGetValue(Symbol, out El)) //tryGetValue bypasses need to check for an exception if the key isn't found
                    return El;
                //return first entry for which Symbol matches
                for (int i = 0; i < Elements.Count; i++)
                {
                    // Compares against each entry's Symbol property, the same key used to fill the
                    // symbol dictionary.
                    if (Elements[i].Symbol == Symbol)
                    {
                        return Elements[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns full name of element defined by atomic number/protons Z
        /// </summary>
        /// <param name="Z">Atomic number/protons of an element (an integer less than 118)</param>
        /// <returns></returns>
        public static string GetNameByZ(int Z)
        {
            // Unknown Z, including 0 and anything above 118, gives an empty string instead of
            // null.
            ElementData Element = GetElementDataByZ(Z);
            if (Element != null)
                return Element.Name;
            else
                return "";
        }

        /// <summary>
        /// Returns element symbol matching the name provided e.g. "Hydrogen" returns H
        /// </summary>
        /// <param name="ElementName">Full element name</param>
        /// <returns>Matching element symbol</returns>
        public static ElementSymbol GetSymbolFromName(string ElementName)
        {
            // Scans Elements directly with no dictionary, comparing with invariant culture and
            // ignoring case, so "hydrogen" and "HYDROGEN" both match a stored "Hydrogen". The
            // first match wins; no match, including a null name, gives ElementSymbol.Empty.
            for (int i = 0; i < Elements.Count; i++)
            {
                if (Elements[i].Name.Equals(ElementName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Elements[i].Symbol;
                }
            }
            return ElementSymbol.Empty;
        }

        /// <summary>
        /// Returns "SO2" for input of "S" if the default valence state of sulphur is 4.
        /// </summary>
        /// <param name="Symbol"></param>
        /// <returns></returns>
        public static string GetOxideString(ElementSymbol Symbol)
        {
            // The symbol goes to Z and then to ElementData; an unknown symbol gives Z 0, which
            // GetElementDataByZ turns into null and this method into an empty string.
            ElementData Element = GetElementDataByZ(GetZFromSymbol(Symbol));
            if (Element == null) return "";
            // Only a positive DefaultValence can pair with oxygen's -2 in CompoundRatios, which
            // returns 0 and 0 for two valences of the same sign; zero or negative valences give an
            // empty string here instead.
            if (Element.DefaultValence <= 0) return "";
            int valence1, valence2;
            // Oxygen is fixed at valence -2. Worked examples: valence 4 gives counts 1 and 2, so S
            // becomes S, O and a subscript 2; valence 3 gives 2 and 3 (the Al2O3 form); valence 2
            // gives 1 and 1 (MgO); valence 1 gives 2 and 1 (Na2O).
            CompoundRatios(Element.DefaultValence, -2, out valence1, out valence2);
            string multiplier1 = "";
            // A count of 1 is left unwritten, as in chemical formulas, so a valence-2 element
            // gives a plain "MgO" with no subscripts.
            if (valence1 != 1)
            {
                multiplier1 = Constants.Strings.Subscript(valence1);
            }
            string multiplier2 = "";
            if (valence2 != 1)
            {
                multiplier2 = Constants.Strings.Subscript(valence2);
            }
            // Symbol.ToString() gives the enum member name, so the element part of the formula is
            // spelled as in ElementSymbol.
            return Symbol.ToString() + multiplier1 + "O" + multiplier2;
        }

        /// <summary>
        /// Returns the full name of the element defined by the element's symbol enum e.g. ElementSymbol.He returns "Helium"
        /// </summary>
        /// <param name="Symbol">Element symbol enum.</param>
        /// <returns></returns>
        public static string GetName(ElementSymbol Symbol)
        {
            // Routes through Z, so an unknown symbol gives an empty string through GetNameByZ.
            return GetNameByZ(GetZFromSymbol(Symbol));
        }

        /// <summary>
        /// Returns atomic number/protons Z of the element defined by the input string symbol e.g. He returns 2, C returns 6.
        /// </summary>
        /// <param name="TextSymbol">Symbol as simple text</param>
        /// <returns></returns>
        public static int GetZFromString(string TextSymbol)
        {
            // Both steps are switch tables and need no loaded data; text that matches no symbol
            // becomes ElementSymbol.Empty and then 0. A null string throws from ToLowerInvariant.
            return GetZFromSymbol(GetSymbolFromString(TextSymbol));
        }

        public static ElementSymbol GetSymbolFromString(string TextSymbol)
        {
            // Matching ignores case through ToLowerInvariant, but whitespace is not trimmed, so "
            // He" returns ElementSymbol.Empty.
            switch (TextSymbol.ToLowerInvariant())
            {
                case "h":
                    return ElementSymbol.H;
                case "he":
                    return ElementSymbol.He;
                case "li":
                    return ElementSymbol.Li;
                case "be":
                    return ElementSymbol.Be;
                case "b":
                    return ElementSymbol.B;
                case "c":
                    return ElementSymbol.C;
                case "n":
                    return ElementSymbol.N;
                case "o":
                    return ElementSymbol.O;
                case "f":
                    return ElementSymbol.F;
                case "ne":
                    return ElementSymbol.Ne;
                case "na":
                    return ElementSymbol.Na;
                case "mg":
                    return ElementSymbol.Mg;
                case "al":
                    return ElementSymbol.Al;
                case "si":
                    return ElementSymbol.Si;
                case "p":
                    return ElementSymbol.P;
                case "s":
                    return ElementSymbol.S;
                case "cl":
                    return ElementSymbol.Cl;
                case "ar":
                    return ElementSymbol.Ar;
                case "k":
                    return ElementSymbol.K;
                case "ca":
                    return ElementSymbol.Ca;
                case "sc":
                    return ElementSymbol.Sc;
                case "ti":
                    return ElementSymbol.Ti;
                case "v":
                    return ElementSymbol.V;
                case "cr":
                    return ElementSymbol.Cr;
                case "mn":
                    return ElementSymbol.Mn;
                case "fe":
                    return ElementSymbol.Fe;
                case "co":
                    return ElementSymbol.Co;
                case "ni":
                    return ElementSymbol.Ni;
                case "cu":
                    return ElementSymbol.Cu;
                case "zn":
                    return ElementSymbol.Zn;
                case "ga":
                    return ElementSymbol.Ga;
                case "ge":
                    return ElementSymbol.Ge;
                case "as":
                    return ElementSymbol.As;
                case "se":
                    return ElementSymbol.Se;
                case "br":
                    return ElementSymbol.Br;
                case "kr":
                    return ElementSymbol.Kr;
                case "rb":
                    return ElementSymbol.Rb;
                case "sr":
                    return ElementSymbol.Sr;
                case "y":
                    return ElementSymbol.Y;
                case "zr":
                    return ElementSymbol.Zr;
                case "nb":
                    return ElementSymbol.Nb;
                case "mo":
                    return ElementSymbol.Mo;
                case "tc":
                    return ElementSymbol.Tc;
                case "ru":
                    return ElementSymbol.Ru;
                case "rh":
                    return ElementSymbol.Rh;
                case "pd":
                    return ElementSymbol.Pd;
                case "ag":
                    return ElementSymbol.Ag;
                case "cd":
                    return ElementSymbol.Cd;
                case "in":
                    return ElementSymbol.In;
                case "sn":
                    return ElementSymbol.Sn;
                case "sb":
                    return ElementSymbol.Sb;
                case "te":
                    return ElementSymbol.Te;
                case "i":
                    return ElementSymbol.I;
                case "xe":
                    return ElementSymbol.Xe;
                case "cs":
                    return ElementSymbol.Cs;
                case "ba":
                    return ElementSymbol.Ba;
                case "la":
                    return ElementSymbol.La;
                case "ce":
                    return ElementSymbol.Ce;
                case "pr":
                    return ElementSymbol.Pr;
                case "nd":
                    return ElementSymbol.Nd;
                case "pm":
                    return ElementSymbol.Pm;
                case "sm":
                    return ElementSymbol.Sm;
                case "eu":
                    return ElementSymbol.Eu;
                case "gd":
                    return ElementSymbol.Gd;
                case "tb":
                    return ElementSymbol.Tb;
                case "dy":
                    return ElementSymbol.Dy;
                case "ho":
                    return ElementSymbol.Ho;
                case "er":
                    return ElementSymbol.Er;
                case "tm":
                    return ElementSymbol.Tm;
                case "yb":
                    return ElementSymbol.Yb;
                case "lu":
                    return ElementSymbol.Lu;
                case "hf":
                    return ElementSymbol.Hf;
                case "ta":
                    return ElementSymbol.Ta;
                case "w":
                    return ElementSymbol.W;
                case "re":
                    return ElementSymbol.Re;
                case "os":
                    return ElementSymbol.Os;
                case "ir":
                    return ElementSymbol.Ir;
                case "pt":
                    return ElementSymbol.Pt;
                case "au":
                    return ElementSymbol.Au;
                case "hg":
                    return ElementSymbol.Hg;
                case "tl":
                    return ElementSymbol.Tl;
                case "pb":
                    return ElementSymbol.Pb;
                case "bi":
                    return ElementSymbol.Bi;
                case "po":
                    return ElementSymbol.Po;
                case "at":
                    return ElementSymbol.At;
                case "rn":
                    return ElementSymbol.Rn;
                case "fr":
                    return ElementSymbol.Fr;
                case "ra":
                    return ElementSymbol.Ra;
                case "ac":
                    return ElementSymbol.Ac;
                case "th":
                    return ElementSymbol.Th;
                case "pa":
                    return ElementSymbol.Pa;
                case "u":
                    return ElementSymbol.U;
                case "np":
                    return ElementSymbol.Np;
                case "pu":
                    return ElementSymbol.Pu;
                case "am":
                    return ElementSymbol.Am;
                case "cm":
                    return ElementSymbol.Cm;
                case "bk":
                    return ElementSymbol.Bk;
                case "cf":
                    return ElementSymbol.Cf;
                case "es":
                    return ElementSymbol.Es;
                case "fm":
                    return ElementSymbol.Fm;
                case "md":
                    return ElementSymbol.Md;
                case "no":
                    return ElementSymbol.No;
                case "lr":
                    return ElementSymbol.Lr;
                case "rf":
                    return ElementSymbol.Rf;
                case "db":
                    return ElementSymbol.Db;
                case "sg":
                    return ElementSymbol.Sg;
                case "bh":
                    return ElementSymbol.Bh;
                case "hs":
                    return ElementSymbol.Hs;
                case "mt":
                    return ElementSymbol.Mt;
                case "ds":
                    return ElementSymbol.Ds;
                case "rg":
                    return ElementSymbol.Rg;
                case "cn":
                    return ElementSymbol.Cn;
                // Four elements also accept a three-letter alias, so "Uut" and "Nh" both give
                // ElementSymbol.Nh; the same holds for uup, uus and uuo.
                case "uut":
                case "nh":
                    return ElementSymbol.Nh;
                case "fl":
                    return ElementSymbol.Fl;
                case "uup":
                case "mc":
                    return ElementSymbol.Mc;
                case "lv":
                    return ElementSymbol.Lv;
                case "uus":
                case "ts":
                    return ElementSymbol.Ts;
                case "uuo":
                case "og":
                    return ElementSymbol.Og;

                // Anything not listed, including an empty string, gives Empty, which
                // GetZFromSymbol maps to 0.
                default:
                    return ElementSymbol.Empty;
            }
        }


        /// <summary>
        /// Returns element symbol when supplied with a numeric Z.
        /// </summary>
        /// <param name="Z"></param>
        /// <returns></returns>
        public static ElementSymbol GetSymbolFromZ(int Z)
        {
            // Inverse of GetZFromSymbol; the two tables must be edited together so that a symbol
            // and its Z map back to each other. The static constructor uses this to label each
            // isotope, so it must cover every Z from 1 to 118 that the files may contain.
            switch (Z)
            {
                case 1:
                    return ElementSymbol.H;
                case 2:
                    return ElementSymbol.He;
                case 3:
                    return ElementSymbol.Li;
                case 4:
                    return ElementSymbol.Be;
                case 5:
                    return ElementSymbol.B;
                case 6:
                    return ElementSymbol.C;
                case 7:
                    return ElementSymbol.N;
                case 8:
                    return ElementSymbol.O;
                case 9:
                    return ElementSymbol.F;
                case 10:
                    return ElementSymbol.Ne;
                case 11:
                    return ElementSymbol.Na;
                case 12:
                    return ElementSymbol.Mg;
                case 13:
                    return ElementSymbol.Al;
                case 14:
                    return ElementSymbol.Si;
                case 15:
                    return ElementSymbol.P;
                case 16:
                    return ElementSymbol.S;
                case 17:
                    return ElementSymbol.Cl;
                case 18:
                    return ElementSymbol.Ar;
                case 19:
                    return ElementSymbol.K;
                case 20:
                    return ElementSymbol.Ca;
                case 21:
                    return ElementSymbol.Sc;
                case 22:
                    return ElementSymbol.Ti;
                case 23:
                    return ElementSymbol.V;
                case 24:
                    return ElementSymbol.Cr;
                case 25:
                    return ElementSymbol.Mn;
                case 26:
                    return ElementSymbol.Fe;
                case 27:
                    return ElementSymbol.Co;
                case 28:
                    return ElementSymbol.Ni;
                case 29:
                    return ElementSymbol.Cu;
                case 30:
                    return ElementSymbol.Zn;
                case 31:
                    return ElementSymbol.Ga;
                case 32:
                    return ElementSymbol.Ge;
                case 33:
                    return ElementSymbol.As;
                case 34:
                    return ElementSymbol.Se;
                case 35:
                    return ElementSymbol.Br;
                case 36:
                    return ElementSymbol.Kr;
                case 37:
                    return ElementSymbol.Rb;
                case 38:
                    return ElementSymbol.Sr;
                case 39:
                    return ElementSymbol.Y;
                case 40:
                    return ElementSymbol.Zr;
                case 41:
                    return ElementSymbol.Nb;
                case 42:
                    return ElementSymbol.Mo;
                case 43:
                    return ElementSymbol.Tc;
                case 44:
                    return ElementSymbol.Ru;
                case 45:
                    return ElementSymbol.Rh;
                case 46:
                    return ElementSymbol.Pd;
                case 47:
                    return ElementSymbol.Ag;
                case 48:
                    return ElementSymbol.Cd;
                case 49:
                    return ElementSymbol.In;
                case 50:
                    return ElementSymbol.Sn;
                case 51:
                    return ElementSymbol.Sb;
                case 52:
                    return ElementSymbol.Te;
                case 53:
                    return ElementSymbol.I;
                case 54:
                    return ElementSymbol.Xe;
                case 55:
                    return ElementSymbol.Cs;
                case 56:
                    return ElementSymbol.Ba;
                case 57:
                    return ElementSymbol.La;
                case 58:
                    return ElementSymbol.Ce;
                case 59:
                    return ElementSymbol.Pr;
                case 60:
                    return ElementSymbol.Nd;
                case 61:
                    return ElementSymbol.Pm;
                case 62:
                    return ElementSymbol.Sm;
                case 63:
                    return ElementSymbol.Eu;
                case 64:
                    return ElementSymbol.Gd;
                case 65:
                    return ElementSymbol.Tb;
                case 66:
                    return ElementSymbol.Dy;
                case 67:
                    return ElementSymbol.Ho;
                case 68:
                    return ElementSymbol.Er;
                case 69:
                    return ElementSymbol.Tm;
                case 70:
                    return ElementSymbol.Yb;
                case 71:
                    return ElementSymbol.Lu;
                case 72:
                    return ElementSymbol.Hf;
                case 73:
                    return ElementSymbol.Ta;
                case 74:
                    return ElementSymbol.W;
                case 75:
                    return ElementSymbol.Re;
                case 76:
                    return ElementSymbol.Os;
                case 77:
                    return ElementSymbol.Ir;
                case 78:
                    return ElementSymbol.Pt;
                case 79:
                    return ElementSymbol.Au;
                case 80:
                    return ElementSymbol.Hg;
                case 81:
                    return ElementSymbol.Tl;
                case 82:
                    return ElementSymbol.Pb;
                case 83:
                    return ElementSymbol.Bi;
                case 84:
                    return ElementSymbol.Po;
                case 85:
                    return ElementSymbol.At;
                case 86:
                    return ElementSymbol.Rn;
                case 87:
                    return ElementSymbol.Fr;
                case 88:
                    return ElementSymbol.Ra;
                case 89:
                    return ElementSymbol.Ac;
                case 90:
                    return ElementSymbol.Th;
                case 91:
                    return ElementSymbol.Pa;
                case 92:
                    return ElementSymbol.U;
                case 93:
                    return ElementSymbol.Np;
                case 94:
                    return ElementSymbol.Pu;
                case 95:
                    return ElementSymbol.Am;
                case 96:
                    return ElementSymbol.Cm;
                case 97:
                    return ElementSymbol.Bk;
                case 98:
                    return ElementSymbol.Cf;
                case 99:
                    return ElementSymbol.Es;
                case 100:
                    return ElementSymbol.Fm;
                case 101:
                    return ElementSymbol.Md;
                case 102:
                    return ElementSymbol.No;
                case 103:
                    return ElementSymbol.Lr;
                case 104:
                    return ElementSymbol.Rf;
                case 105:
                    return ElementSymbol.Db;
                case 106:
                    return ElementSymbol.Sg;
                case 107:
                    return ElementSymbol.Bh;
                case 108:
                    return ElementSymbol.Hs;
                case 109:
                    return ElementSymbol.Mt;
                case 110:
                    return ElementSymbol.Ds;
                case 111:
                    return ElementSymbol.Rg;
                case 112:
                    return ElementSymbol.Cn;
                case 113:
                    return ElementSymbol.Nh; //element code uut
                case 114:
                    return ElementSymbol.Fl; //fl
                case 115:
                    return ElementSymbol.Mc;  //element code uup
                case 116:
                    return ElementSymbol.Lv; //element code lv
                case 117:
                    return ElementSymbol.Ts;  //element code uus
                case 118:
                    return ElementSymbol.Og; //element code uuo

                // Z outside 1 to 118, including 0 and negatives, gives Empty.
                default:
                    return ElementSymbol.Empty;
            }
        }


        /// <summary>
        /// Returns the atomic number/protons Z for an element symbol e.g. ElementSymbol.He returns 2.
        /// </summary>
        /// <param name="Symbol"></param>
        /// <returns></returns>
        public static int GetZFromSymbol(ElementSymbol Symbol)
        {
            // Returns 0 for Empty and for any member not listed; GetElementDataByZ, GetNameByZ and
            // GetOxideString treat 0 as "no element".
            switch (Symbol)
            {
                case ElementSymbol.H:
                    return 1;
                case ElementSymbol.He:
                    return 2;
                case ElementSymbol.Li:
                    return 3;
                case ElementSymbol.Be:
                    return 4;
                case ElementSymbol.B:
                    return 5;
                case ElementSymbol.C:
                    return 6;
                case ElementSymbol.N:
                    return 7;
                case ElementSymbol.O:
                    return 8;
                case ElementSymbol.F:
                    return 9;
                case ElementSymbol.Ne:
                    return 10;
                case ElementSymbol.Na:
                    return 11;
                case ElementSymbol.Mg:
                    return 12;
                case ElementSymbol.Al:
                    return 13;
                case ElementSymbol.Si:
                    return 14;
                case ElementSymbol.P:
                    return 15;
                case ElementSymbol.S:
                    return 16;
                case ElementSymbol.Cl:
                    return 17;
                case ElementSymbol.Ar:
                    return 18;
                case ElementSymbol.K:
                    return 19;
                case ElementSymbol.Ca:
                    return 20;
                case ElementSymbol.Sc:
                    return 21;
                case ElementSymbol.Ti:
                    return 22;
                case ElementSymbol.V:
                    return 23;
                case ElementSymbol.Cr:
                    return 24;
                case ElementSymbol.Mn:
                    return 25;
                case ElementSymbol.Fe:
                    return 26;
                case ElementSymbol.Co:
                    return 27;
                case ElementSymbol.Ni:
                    return 28;
                case ElementSymbol.Cu:
                    return 29;
                case ElementSymbol.Zn:
                    return 30;
                case ElementSymbol.Ga:
                    return 31;
                case ElementSymbol.Ge:
                    return 32;
                case ElementSymbol.As:
                    return 33;
                case ElementSymbol.Se:
                    return 34;
                case ElementSymbol.Br:
                    return 35;
                case ElementSymbol.Kr:
                    return 36;
                case ElementSymbol.Rb:
                    return 37;
                case ElementSymbol.Sr:
                    return 38;
                case ElementSymbol.Y:
                    return 39;
                case ElementSymbol.Zr:
                    return 40;
                case ElementSymbol.Nb:
                    return 41;
                case ElementSymbol.Mo:
                    return 42;
                case ElementSymbol.Tc:
                    return 43;
                case ElementSymbol.Ru:
                    return 44;
                case ElementSymbol.Rh:
                    return 45;
                case ElementSymbol.Pd:
                    return 46;
                case ElementSymbol.Ag:
                    return 47;
                case ElementSymbol.Cd:
                    return 48;
                case ElementSymbol.In:
                    return 49;
                case ElementSymbol.Sn:
                    return 50;
                case ElementSymbol.Sb:
                    return 51;
                case ElementSymbol.Te:
                    return 52;
                case ElementSymbol.I:
                    return 53;
                case ElementSymbol.Xe:
                    return 54;
                case ElementSymbol.Cs:
                    return 55;
                case ElementSymbol.Ba:
                    return 56;
                case ElementSymbol.La:
                    return 57;
                case ElementSymbol.Ce:
                    return 58;
                case ElementSymbol.Pr:
                    return 59;
                case ElementSymbol.Nd:
                    return 60;
                case ElementSymbol.Pm:
                    return 61;
                case ElementSymbol.Sm:
                    return 62;
                case ElementSymbol.Eu:
                    return 63;
                case ElementSymbol.Gd:
                    return 64;
                case ElementSymbol.Tb:
                    return 65;
                case ElementSymbol.Dy:
                    return 66;
                case ElementSymbol.Ho:
                    return 67;
                case ElementSymbol.Er:
                    return 68;
                case ElementSymbol.Tm:
                    return 69;
                case ElementSymbol.Yb:
                    return 70;
                case ElementSymbol.Lu:
                    return 71;
                case ElementSymbol.Hf:
                    return 72;
                case ElementSymbol.Ta:
                    return 73;
                case ElementSymbol.W:
                    return 74;
                case ElementSymbol.Re:
                    return 75;
                case ElementSymbol.Os:
                    return 76;
                case ElementSymbol.Ir:
                    return 77;
                case ElementSymbol.Pt:
                    return 78;
                case ElementSymbol.Au:
                    return 79;
                case ElementSymbol.Hg:
                    return 80;
                case ElementSymbol.Tl:
                    return 81;
                case ElementSymbol.Pb:
                    return 82;
                case ElementSymbol.Bi:
                    return 83;
                case ElementSymbol.Po:
                    return 84;
                case ElementSymbol.At:
                    return 85;
                case ElementSymbol.Rn:
                    return 86;
                case ElementSymbol.Fr:
                    return 87;
                case ElementSymbol.Ra:
                    return 88;
                case ElementSymbol.Ac:
                    return 89;
                case ElementSymbol.Th:
                    return 90;
                case ElementSymbol.Pa:
                    return 91;
                case ElementSymbol.U:
                    return 92;
                case ElementSymbol.Np:
                    return 93;
                case ElementSymbol.Pu:
                    return 94;
                case ElementSymbol.Am:
                    return 95;
                case ElementSymbol.Cm:
                    return 96;
                case ElementSymbol.Bk:
                    return 97;
                case ElementSymbol.Cf:
                    return 98;
                case ElementSymbol.Es:
                    return 99;
                case ElementSymbol.Fm:
                    return 100;
                case ElementSymbol.Md:
                    return 101;
                case ElementSymbol.No:
                    return 102;
                case ElementSymbol.Lr:
                    return 103;
                case ElementSymbol.Rf:
                    return 104;
                case ElementSymbol.Db:
                    return 105;
                case ElementSymbol.Sg:
                    return 106;
                case ElementSymbol.Bh:
                    return 107;
                case ElementSymbol.Hs:
                    return 108;
                case ElementSymbol.Mt:
                    return 109;
                case ElementSymbol.Ds:
                    return 110;
                case ElementSymbol.Rg:
                    return 111;
                case ElementSymbol.Cn:
                    return 112;
                case ElementSymbol.Nh: //element code uut
                    return 113;
                case ElementSymbol.Fl: //fl
                    return 114;
                case ElementSymbol.Mc:  //element code uup
                    return 115;
                case ElementSymbol.Lv: //element code lv
                    return 116;
                case ElementSymbol.Ts:  //element code uus
                    return 117;
                case ElementSymbol.Og: //element code uuo
                    return 118;
                default:
                    return 0;
            }
        }


        /// <summary>
        /// Returns the x,y coordinates of an element in 2D periodic table format. Return 0,0 for unknown element.
        /// </summary>
        /// <param name="El"></param>
        /// <returns></returns>
        public static PointF TableCoordinates(ElementSymbol El)
        {
            // x is the group column from 1 to 18 and y the period row from 1 to 7. Lanthanides (La
            // to Lu) go on row 8 and actinides (Ac to Lr) on row 9, at x from 3.5 to 17.5, half a
            // column off the main grid. Column 3 of rows 6 and 7 is left empty, since Hf and Rf
            // start at column 4.
            switch (El)
            {
                // Whole-number cells are built as Point and widened to PointF by the implicit
                // conversion System.Drawing defines, so they carry the same values as a PointF
                // would.
                case ElementSymbol.H:
                    return new Point(1, 1);
                case ElementSymbol.He:
                    return new Point(18, 1);
                case ElementSymbol.Li:
                    return new Point(1, 2);
                case ElementSymbol.Be:
                    return new Point(2, 2);
                case ElementSymbol.B:
                    return new Point(13, 2);
                case ElementSymbol.C:
                    return new Point(14, 2);
                case ElementSymbol.N:
                    return new Point(15, 2);
                case ElementSymbol.O:
                    return new Point(16, 2);
                case ElementSymbol.F:
                    return new Point(17, 2);
                case ElementSymbol.Ne:
                    return new Point(18, 2);
                case ElementSymbol.Na:
                    return new Point(1, 3);
                case ElementSymbol.Mg:
                    return new Point(2, 3);
                case ElementSymbol.Al:
                    return new Point(13, 3);
                case ElementSymbol.Si:
                    return new Point(14, 3);
                case ElementSymbol.P:
                    return new Point(15, 3);
                case ElementSymbol.S:
                    return new Point(16, 3);
                case ElementSymbol.Cl:
                    return new Point(17, 3);
                case ElementSymbol.Ar:
                    return new Point(18, 3);
                case ElementSymbol.K:
                    return new Point(1, 4);
                case ElementSymbol.Ca:
                    return new Point(2, 4);
                case ElementSymbol.Sc:
                    return new Point(3, 4);
                case ElementSymbol.Ti:
                    return new Point(4, 4);
                case ElementSymbol.V:
                    return new Point(5, 4);
                case ElementSymbol.Cr:
                    return new Point(6, 4);
                case ElementSymbol.Mn:
                    return new Point(7, 4);
                case ElementSymbol.Fe:
                    return new Point(8, 4);
                case ElementSymbol.Co:
                    return new Point(9, 4);
                case ElementSymbol.Ni:
                    return new Point(10, 4);
                case ElementSymbol.Cu:
                    return new Point(11, 4);
                case ElementSymbol.Zn:
                    return new Point(12, 4);
                case ElementSymbol.Ga:
                    return new Point(13, 4);
                case ElementSymbol.Ge:
                    return new Point(14, 4);
                case ElementSymbol.As:
                    return new Point(15, 4);
                case ElementSymbol.Se:
                    return new Point(16, 4);
                case ElementSymbol.Br:
                    return new Point(17, 4);
                case ElementSymbol.Kr:
                    return new Point(18, 4);
                case ElementSymbol.Rb:
                    return new Point(1, 5);
                case ElementSymbol.Sr:
                    return new Point(2, 5);
                case ElementSymbol.Y:
                    return new Point(3, 5);
                case ElementSymbol.Zr:
                    return new Point(4, 5);
                case ElementSymbol.Nb:
                    return new Point(5, 5);
                case ElementSymbol.Mo:
                    return new Point(6, 5);
                case ElementSymbol.Tc:
                    return new Point(7, 5);
                case ElementSymbol.Ru:
                    return new Point(8, 5);
                case ElementSymbol.Rh:
                    return new Point(9, 5);
                case ElementSymbol.Pd:
                    return new Point(10, 5);
                case ElementSymbol.Ag:
                    return new Point(11, 5);
                case ElementSymbol.Cd:
                    return new Point(12, 5);
                case ElementSymbol.In:
                    return new Point(13, 5);
                case ElementSymbol.Sn:
                    return new Point(14, 5);
                case ElementSymbol.Sb:
                    return new Point(15, 5);
                case ElementSymbol.Te:
                    return new Point(16, 5);
                case ElementSymbol.I:
                    return new Point(17, 5);
                case ElementSymbol.Xe:
                    return new Point(18, 5);
                case ElementSymbol.Cs:
                    return new Point(1, 6);
                case ElementSymbol.Ba:
                    return new Point(2, 6);
                // Example: La is at (3.5, 8) and each following lanthanide moves one column right,
                // ending with Lu at (17.5, 8).
                case ElementSymbol.La:
                    return new PointF(3.5f, 8);
                case ElementSymbol.Ce:
                    return new PointF(4.5f, 8);
                case ElementSymbol.Pr:
                    return new PointF(5.5f, 8);
                case ElementSymbol.Nd:
                    return new PointF(6.5f, 8);
                case ElementSymbol.Pm:
                    return new PointF(7.5f, 8);
                case ElementSymbol.Sm:
                    return new PointF(8.5f, 8);
                case ElementSymbol.Eu:
                    return new PointF(9.5f, 8);
                case ElementSymbol.Gd:
                    return new PointF(10.5f, 8);
                case ElementSymbol.Tb:
                    return new PointF(11.5f, 8);
                case ElementSymbol.Dy:
                    return new PointF(12.5f, 8);
                case ElementSymbol.Ho:
                    return new PointF(13.5f, 8);
                case ElementSymbol.Er:
                    return new PointF(14.5f, 8);
                case ElementSymbol.Tm:
                    return new PointF(15.5f, 8);
                case ElementSymbol.Yb:
                    return new PointF(16.5f, 8);
                case ElementSymbol.Lu:
                    return new PointF(17.5f, 8);
                // After the lanthanide break, period 6 resumes at column 4 with Hf.
                case ElementSymbol.Hf:
                    return new Point(4, 6);
                case ElementSymbol.Ta:
                    return new Point(5, 6);
                case ElementSymbol.W:
                    return new Point(6, 6);
                case ElementSymbol.Re:
                    return new Point(7, 6);
                case ElementSymbol.Os:
                    return new Point(8, 6);
                case ElementSymbol.Ir:
                    return new Point(9, 6);
                case ElementSymbol.Pt:
                    return new Point(10, 6);
                case ElementSymbol.Au:
                    return new Point(11, 6);
                case ElementSymbol.Hg:
                    return new Point(12, 6);
                case ElementSymbol.Tl:
                    return new Point(13, 6);
                case ElementSymbol.Pb:
                    return new Point(14, 6);
                case ElementSymbol.Bi:
                    return new Point(15, 6);
                case ElementSymbol.Po:
                    return new Point(16, 6);
                case ElementSymbol.At:
                    return new Point(17, 6);
                case ElementSymbol.Rn:
                    return new Point(18, 6);
                case ElementSymbol.Fr:
                    return new Point(1, 7);
                case ElementSymbol.Ra:
                    return new Point(2, 7);
                // Actinides repeat the lanthanide pattern on row 9, from Ac at (3.5, 9) to Lr at
                // (17.5, 9).
                case ElementSymbol.Ac:
                    return new PointF(3.5f, 9);
                case ElementSymbol.Th:
                    return new PointF(4.5f, 9);
                case ElementSymbol.Pa:
                    return new PointF(5.5f, 9);
                case ElementSymbol.U:
                    return new PointF(6.5f, 9);
                case ElementSymbol.Np:
                    return new PointF(7.5f, 9);
                case ElementSymbol.Pu:
                    return new PointF(8.5f, 9);
                case ElementSymbol.Am:
                    return new PointF(9.5f, 9);
                case ElementSymbol.Cm:
                    return new PointF(10.5f, 9);
                case ElementSymbol.Bk:
                    return new PointF(11.5f, 9);
                case ElementSymbol.Cf:
                    return new PointF(12.5f, 9);
                case ElementSymbol.Es:
                    return new PointF(13.5f, 9);
                case ElementSymbol.Fm:
                    return new PointF(14.5f, 9);
                case ElementSymbol.Md:
                    return new PointF(15.5f, 9);
                case ElementSymbol.No:
                    return new PointF(16.5f, 9);
                case ElementSymbol.Lr:
                    return new PointF(17.5f, 9);
                // Rf and Db are built as PointF with whole numbers, which gives the same value as
                // the Point cells around them.
                case ElementSymbol.Rf:
                    return new PointF(4, 7);
                case ElementSymbol.Db:
                    return new PointF(5, 7);
                case ElementSymbol.Sg:
                    return new Point(6, 7);
                case ElementSymbol.Bh:
                    return new Point(7, 7);
                case ElementSymbol.Hs:
                    return new Point(8, 7);
                case ElementSymbol.Mt:
                    return new Point(9, 7);
                case ElementSymbol.Ds:
                    return new Point(10, 7);
                case ElementSymbol.Rg:
                    return new Point(11, 7);
                case ElementSymbol.Cn:
                    return new Point(12, 7);
                case ElementSymbol.Nh: //element code uut
                    return new Point(13, 7);
                case ElementSymbol.Fl: //fl
                    return new Point(14, 7);
                case ElementSymbol.Mc:  //element code uup
                    return new Point(15, 7);
                case ElementSymbol.Lv: //element code lv
                    return new Point(16, 7);
                case ElementSymbol.Ts:  //element code uus
                    return new Point(17, 7);
                case ElementSymbol.Og: //element code uuo
                    return new Point(18, 7);
                // Unknown symbols, including Empty, give PointF.Empty, which is (0, 0) and never a
                // real cell because real coordinates start at 1.
                default:
                    return PointF.Empty;
            }
        }
        /// <summary>
        /// For some element masses (aMass) a corresponding Symbol can't be derived from the smallest isotope A (this is true where one or more smallest isotopes
        /// are present at a trace level e.g. N15 Z=7). Returns the Symbol of the only isotope found near the rounded mass, if exactly one is found.
        /// </summary>
        /// <param name="aMass"></param>
        /// <returns></returns>
        public static ElementSymbol GetTraceElementSymbol(Isotope aMass)
        {
            // A symbol already set on the isotope is returned unchanged; the nearest-A search runs
            // only when it is Empty.
            ElementSymbol Symbol = aMass.Symbol; //retrieve a base element symbol from aMass
            if (Symbol == ElementSymbol.Empty)
            {
                List<Isotope> FoundNearestMass = PeriodicTable.GetAllIsotopesToNearestA(aMass.A); //list potential masses near (+/- 1)
                // Exactly one candidate is required; zero or several matches leave the result
                // Empty, so a mass shared by isotopes of two elements stays without a symbol.
                if (FoundNearestMass.Count == 1) Symbol = FoundNearestMass[0].Symbol;
            }
            return Symbol;
        }

        /// <summary>
        /// Returns a list of isotopes (rounded A) of the input exact A path
        /// </summary>
        /// <param name="A"></param>
        /// <returns></returns>
        public static List<Isotope> GetAllIsotopesToNearestA(int A)
        {
            // Collects the matches of each element's own GetAllIsotopesToNearestA in Elements
            // order; the result is a new list, empty when nothing matches.
            List<Isotope> PotentialIsotopes = new List<Isotope>();
            foreach (ElementData el in PeriodicTable.Elements)
            {
                // Iterates the live Elements list, so elements added to it after loading are
                // searched too.
                PotentialIsotopes.AddRange(el.GetAllIsotopesToNearestA(A));
            }
            return PotentialIsotopes;
        }


        /// <summary>
        /// Finds the low integer ratio of V1 to V2 and outputs N1 to N2
        /// Where possible returns positive/negative N1 and N2 as would be the "normal" format for a formula
        /// </summary>
        /// <param name="V1">Valence number 1</param>
        /// <param name="V2">Valence number 2</param>
        /// <param name="N1">Integer ratio of 1, positive or negative or 0 for no clear results</param>
        /// <param name="N2">Integer ratio of 2, positive or negative of 0 for no clear results</param>
        public static void CompoundRatios(int V1, int V2, out int N1, out int N2)
        {
            // Outputs start at 0 so every early return reports "no ratio" as 0 and 0.
            N1 = 0;
            N2 = 0;
            // A zero valence cannot balance anything, so no search is made.
            if (V1 == 0 || V2 == 0) return;
            //Valences of the same sign cannot combine to form anything sensible & set results as 0,0
            if (V1 > 0 & V2 > 0) return;
            if (V1 < 0 & V2 < 0) return;

            // Searches for the smallest N2 such that N2 * V2 / V1 is whole; then N1 * V1 + N2 * V2
            // = 0 with N1 = |N2 * V2 / V1|. Example V1 = 4, V2 = -2: N2 = 1 gives -0.5, N2 = 2
            // gives -1, so N1 = 1 and N2 = 2.
            N2 = 1;
            // The cast to double keeps the fraction; integer division would drop it and the first
            // try would always look whole.
            double Result = (double)N2 * V2 / V1;
            //look for an integer value by testing values N2 between 1-100
            while (!IsIntegerValue(Result) && N2 < 100)
            {
                // For |V1| up to 100 the loop always stops on a whole value, because N2 = |V1|
                // gives plus or minus V2. Past that it can stop at N2 = 100 with a fraction still
                // left. Example V1 = -3, V2 = 2: N2 = 1 and 2 give fractions, N2 = 3 gives -2, so
                // N1 = 2 and N2 = 3.
                N2++;
                Result = (double)N2 * V2 / V1;
            }

            // Both outputs come out non-negative: N1 through Math.Abs, N2 because it counts up
            // from 1. Convert.ToInt32 rounds to the nearest integer with ties to even, which
            // matters only when the loop stopped at 100 on a fraction.
            N1 = Convert.ToInt32(Math.Abs(Result));
        }

        internal static bool IsIntegerValue(double Number)
        {
            // The remainder of a double by 1 is 0 only for whole values, e.g. -1.0 % 1 is 0 while
            // -0.5 % 1 is -0.5; NaN and infinities give NaN and so return false.
            return (Number % 1 == 0);
        }

        /// <summary>
        /// Returns a string of superscript numbers for the positive or negative integer input
        /// </summary>
        /// <param name="Num"></param>
        /// <returns></returns>
        public static string NumAsSuperscript(int Num)
        {
            // Works on the decimal text of Num, replacing each character in place, so the output
            // has the same length as the number's text. Example: -12 becomes "⁻¹²".
            var myDigits = Num.ToString().ToCharArray();
            for (int i = 0; i < myDigits.Length; i++)
            {
                // The minus sign has no digit index, so it is swapped separately and the loop
                // moves on.
                if (myDigits[i] == '-') { myDigits[i] = '⁻'; continue; }
                // Subtracting '0' turns a digit character into its index 0 to 9 in the superscript
                // table.
                myDigits[i] = "⁰¹²³⁴⁵⁶⁷⁸⁹"[myDigits[i] - '0'];
            }
            return new string(myDigits);
        }

        /// <summary>
        /// Returns a string of subscript numbers for the positive or negative integer input
        /// </summary>
        /// <param name="Num"></param>
        /// <returns></returns>
        public static string NumAsSubscript(int Num)
        {
            // Same conversion as NumAsSuperscript with subscript glyphs, e.g. 23 becomes "₂₃" and
            // -5 becomes "₋₅".
            char[] myDigits = Num.ToString().ToCharArray();
            for (int i = 0; i < myDigits.Length; i++)
            {
                if (myDigits[i] == '-') { myDigits[i] = '₋'; continue; }
                // Subtracting '0' turns a digit character into its index 0 to 9 in the subscript
                // table.
                myDigits[i] = "₀₁₂₃₄₅₆₇₈₉"[myDigits[i] - '0'];
            }
            return new string(myDigits);
        }
    }


}
