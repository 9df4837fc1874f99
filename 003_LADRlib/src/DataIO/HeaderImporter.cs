using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.Misc;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Provides universal header importing functions
    /// </summary>
    public static class HeaderImporter
    {

        /// <summary>
        /// Checks for a properly formatted header
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static bool CheckFormat( string Input, HeaderImporterTypes Type )
        {
            // A header is valid exactly when Process returns a non-null isotope for it.
            if ( Process( Input, Type ) == null )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For this header importer type, convert the mass object to a proper string in file notation
        /// </summary>
        /// <param name="Mass"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static string ToHeaderString( Isotope Mass, HeaderImporterTypes Type ) {


            // The reverse of Process for each type. For example, Fe56 in TofWerk form is
            // "'[56Fe]+'".
            switch ( Type ) {

                case HeaderImporterTypes.TofWerk:
                    return "'[" + Mass.A.ToString() + Mass.SymbolString + "]+'";

                case HeaderImporterTypes.StandardElementMass:
                case HeaderImporterTypes.Element:
                    return Mass.SymbolString + Mass.A.ToString();

                case HeaderImporterTypes.QTegra:
                    return Mass.A.ToString() + Mass.SymbolString;

                case HeaderImporterTypes.MassNumber:
                    return Mass.ExactA.ToString();

                case HeaderImporterTypes.NuInstruments_1:
                    return Mass.SymbolString + "(" + Mass.A.ToString() + ")";

                case HeaderImporterTypes.NuInstruments_2:
                    return Mass.ExactA.ToString();

                case HeaderImporterTypes.Unknown:
                    throw new Exception( "Static class HeaderImporter unable to process header type HeaderImporterTypes.Unknown" );
                    

            }

            // Header types without a notation give an empty string.
            return "";
        
        }

        /// <summary>
        /// Converts a data file header into a tuple object.
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static Isotope Process( string Input, HeaderImporterTypes Type ) {

            switch ( Type ) {

                // Qtegra TQ headers may hold two isotopes separated by a pipe.
                case HeaderImporterTypes.QtegraTQ:

                    // Check for split TQ headers
                    if ( Input.Contains( "|" ) ) {
                        // Only the first two pipe-separated parts are used.
                        string[] splic = Input.Split(new char[] { '|' });
                        Isotope m1 = QtegraIsotope( splic[0].Trim() );
                        Isotope m2 = QtegraIsotope( splic[1].Trim() );

                        if ( m1 != null && m2 == null ) {
                            return m1;
                        }
                        else if ( m1 == null && m2 != null ) {
                            return m2;
                        }
                        else if ( m1 == null || m1.Equals( m2 ) ) {
                            return m1;
                        }
                        else {
                            // Add both to the custom name
                            m1.CustomSymbolName += " | " + m2.ToString();
                            return m1;
                        }

                    }
                    else {
                        // Still no TQ
                        return QtegraIsotope( Input );
                    }


                case HeaderImporterTypes.QTegra:
                    // This method will handle the . separated headers used by the Qtegra file format.
                    return QtegraIsotope( Input );


                case HeaderImporterTypes.TofWerk:
                    // Double plus signs mark doubly charged species. Use a tilde as a placeholder for them 
                    // so that trimming the single plus signs does not remove them.
                    Input = Input.Replace( "++", "~" );

                    // Remove the brackets, plus signs and quotes around the TofWerk header
                    char[] chInput = new char[] { '[', '+', ']', '\'' };
                    string input = Input.Trim(chInput);

                    // If this is a doubly charged species, it will have an extra plus sign before the last bracket
                    bool is7 = input.Contains( "]" ) && input.EndsWith( "~" );
                    if ( is7 ) {
                        input = input.Replace( "~", "" ).Trim( chInput );
                    }

                    // Now replace the tilde back to double ++
                    input = input.Replace( "~", "++" );

                    // Parse as a mass-element header
                    Isotope m7 = StandardElementMassStringSplit( input, HeaderMassElementOrder.MassElement, RoundOff: true );


                    // Universal fallback for a custom name
                    if ( m7 == null ) {

                        // We didn't find a value, so fall back and "convert" the original header into a blank isotope
                        string gch = GetCharactersFromStandardHeader(input, HeaderMassElementOrder.MassElement );
                        // If no mass or element is recognised and no characters remain, the header
                        // cannot be represented.
                        if ( string.IsNullOrEmpty(gch) | (string.IsNullOrWhiteSpace(gch)) ) {
                            return null;
                        }

                        // We found only characters (We've checked for string.empty before we got here) so it looks like we have a custom header.
                        // Let's make an isotope object with just the custom part defined.
                        m7 = new Isotope();
                        m7.CustomSymbolName = gch;
                        m7.ExactA = 0;
                        return m7;
                    }
                    else {

                        // We also need a special catch to make a +/++ string displayed properly due to round-off
                        if ( m7.Symbol != ElementSymbol.Empty & m7.A > 0 ) {
                            // This is a regular, non-blank isotope
                            if ( is7 ) {
                                // Round-off error destroyed the ++ Symbol, so fix it
                                m7.ExactA = m7.ExactA / 2;
                                m7.CustomSymbolName = "++";
                            }
                            return m7;

                        }
                        else if ( m7.Symbol != ElementSymbol.Empty & m7.A <= 0 ) {
                            // This is a charge only, no mass
                            return m7;
                        }
                        else if ( m7.Symbol == ElementSymbol.Empty && m7.A > 0 ) {
                            // This is a mass, no symbol, so make a custom name string. These 
                            // shouldn't be allowed by the check format function, and the calling method should also handle them!
                            m7.CustomSymbolName = GetCharactersFromStandardHeader( input, HeaderMassElementOrder.MassElement );
                            return m7;
                        }
                        else {
                            return null;
                        }
                    
                    }


                case HeaderImporterTypes.Element:

                    // Here we handle resolution labels attached to the header
                    bool FoundCustom = false;
                    string FoundString = "";
                    // Resolution tags are stripped before parsing and kept as the custom name.
                    // Only the first tag found is used.
                    foreach ( string s in new string[] { "(LR)", "(MR)", "(HR)", "<LR>", "<MR>", "<HR>", ">LR<", ">MR<", ">HR<"} ) {
                        if ( Input.Contains(s) ) {
                            FoundCustom = true;
                            FoundString = s;
                            break;
                        }
                    }
                    if ( FoundCustom ) {
                        // This may return null for a tag with nothing else.
                        Isotope o5 = StandardElementMassStringSplit( Input.Replace( FoundString, "" ), HeaderMassElementOrder.ElementMass, RoundOff: false );
                        if ( o5 != null ) {
                            o5.CustomSymbolName = FoundString;
                        }
                        return o5;
                    }

                    // Otherwise process normally
                    return StandardElementMassStringSplit( Input, HeaderMassElementOrder.Any, RoundOff: false );
                

                case HeaderImporterTypes.AnalytikJena:

                    // AnalytikJena has an M in front of all of the masses
                    string NonM, M;
                    SplitNumbersAndCharacters(Input, HeaderMassElementOrder.Any, out NonM, out M);
                    // Only a bare "M" prefix is removed. For example, "M56" parses as 56.
                    if (M == "M") {
                        Input = NonM;
                    }


                    // Otherwise, proceed like a standard header
                    return StandardElementMassStringSplit( Input, HeaderMassElementOrder.Any, RoundOff: true );

                
                // By default, just do raw Z-A / A-Z symbol standard with rounding off.
                case HeaderImporterTypes.StandardElementMass:

                    return StandardElementMassStringSplit( Input, HeaderMassElementOrder.Any, RoundOff: true );


                // For NuInstruments importer. Note, this does not handle custom species or separated species (68ZnO).
                case HeaderImporterTypes.NuInstruments_1:

                    return StandardElementMassStringSplit( Input.Replace( "(", "" ).Replace( ")", "" ), HeaderMassElementOrder.ElementMass, RoundOff: true );

                // For NuInstruments importer. This one uses just a number as an approximate value
                // compared to a bracketed, accurate isotope mass in method 1. This handles the isomer
                // portions of the string (the part after the dash)
                case HeaderImporterTypes.NuInstruments_2:

                    // Handle the isomer string by splitting at the dash.
                    string[] NuIso2 = Input.Split( new char[] { '-' } );
                    // For example, "x-56.93" takes the part after the dash and rounds to 57. Zero
                    // or unparseable values give null.
                    decimal Apr;
                    if ( NuIso2.Length == 1 ) {
                        // No dashes
                        Apr = Math.Round( GetAFromStandardHeader( Input, HeaderMassElementOrder.Any ) );
                    }
                    else {
                        // The A is after the dash
                        Apr = Math.Round( GetAFromStandardHeader( NuIso2[1], HeaderMassElementOrder.Any ) );
                    }

                    // Handle blank entries
                    if ( Apr > 0 ) {
                        return new Isotope( Apr );
                    }
                    return null;



                // Importer for Agilent 7800 and 7900 series qqq MassHunter files
                // The Qq data acquisition Method
                case HeaderImporterTypes.AgilentQQQ:

                    // Check for the arrow, which is the most common. But sometimes you just have a mass.
                    string Arrow = "->";
                    if ( !Input.Contains( Arrow ) ) {
                        return Process( Input, HeaderImporterTypes.StandardElementMass );
                    }

                    // Split.
                    Input = Input.Trim().Replace( " ", "" );
                    string[] HeaderDash = Input.Split(new string[] { Arrow }, StringSplitOptions.None);
                    if ( HeaderDash.Length != 2 ) {
                        return null;
                    }

                    // Main isotope object
                    Isotope R1 = Process( HeaderDash[0], HeaderImporterTypes.StandardElementMass );
                    Isotope R2 = Process( HeaderDash[1], HeaderImporterTypes.MassNumber );
                    if ( R1 == null ) {
                        return null;
                    }

                    // If the product mass differs, add it to the custom symbol.
                    if ( R2 != null && !(R1.A == R2.A) ) {
                        R1.CustomSymbolName = Arrow + R2.ToString();
                    };

                    // Return the parent
                    return R1;


                case HeaderImporterTypes.MassNumber:

                    // This just checks if a number works
                    decimal xx;
                    if ( !Misc.Parsing.TryParseDecimal( Input, out xx ) ) {
                        return null;
                    }
                    // Rounded to the nearest whole mass. Math.Round on decimal uses banker's
                    // rounding.
                    return new Isotope( Math.Round( xx ) );
                    

                // We should never get here, unless we somehow don't have our design-time default setup right...
                case HeaderImporterTypes.Unknown:
                    throw new Exception( "Static class HeaderImporter unable to process header type HeaderImporterTypes.Unknown" );


            }

            return null;

        }

        /// <summary>
        /// Parses a isotope using the TQ/Qtegra parser, which can hanle Z and a label separated by periods.
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static Isotope QtegraIsotope( string Input ) {
            
            // This method will handle the . separated headers used by the Qtegra file format.
            string[] Split = Input.Split(new char[] { '.' });

            // Build a list of sub-isotopes
            List<Isotope> Received = new List<Isotope>();
            foreach ( string entry in Split ) {
                Isotope TempIso = StandardElementMassStringSplit( entry, HeaderMassElementOrder.MassElement, RoundOff: true );
                if ( TempIso != null ) {
                    Received.Add( TempIso );
                }
            }

            if ( Received.Count <= 0 ) {
                return null;
            }
            else if ( Received.Count == 1 ) {
                return Received[0];
            }

            // Because this is a labeled isotope, we want to split the label string into a label, and the element or other information into
            // a single string shown as the isotope symbol. Because these are two separate pieces of information, we have to concatenate 
            // the text before initializing the Isotope.
            string Symbol = "";
            decimal ExactA = 0;
            foreach ( Isotope m in Received ) {
                if (m.Symbol != ElementSymbol.Empty ) {
                    Symbol += m.SymbolString;
                }
                ExactA += m.ExactA;
            }
            Isotope MF = new Isotope( Symbol, ExactA );
            MF.RoundOffExactA();
            return MF;

        }

        /// <summary>
        /// Splits a header string into its Z and A components. When no element is recognized, the character part
        /// is kept as a custom symbol name.
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static Isotope StandardElementMassStringSplit( string Value, HeaderMassElementOrder Order, bool RoundOff = true ) {

            // Get the numerical and character componenents of the input by using the simple parser method already built
            int Z = GetZFromStandardHeader( Value, Order );
            decimal A = GetAFromStandardHeader( Value, Order );
            string Str = GetCharactersFromStandardHeader( Value, Order );

            // Returns null only when no element, mass or characters are found.
            if ( Z <= 0 & A <= 0 & string.IsNullOrEmpty( Str ) ) {
                return null;
            }

            Isotope M = new Isotope();
            M.ExactA = A;
            M.Z = Z;

            // When no element is recognised, the leftover text becomes the custom name.
            if ( Z <= 0 ) {
                M.CustomSymbolName = Str;
            }

            if ( RoundOff ) {
                M.RoundOffExactA();
            }

            return M;

        }

        /// <summary>
        /// Given a standard style element header, look for the string character (which should be an element symbol)
        /// and return that.
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string GetCharactersFromStandardHeader( string Value, HeaderMassElementOrder Order ) {
            string Numbers, Characters;
            SplitNumbersAndCharacters( Value, Order, out Numbers, out Characters );
            return Characters;
        }

        /// <summary>
        /// Given a standard style element header, look for the character part, and then use the periodic table to convert
        /// a periodic symbol (such as "Fe") into a Z value.
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static int GetZFromStandardHeader( string Value, HeaderMassElementOrder Order ) {
            string Numbers, Characters;
            SplitNumbersAndCharacters( Value, Order, out Numbers, out Characters );
            return PeriodicTable.GetZFromString( Characters );
        }

        /// <summary>
        /// Given a standard style element header, look for the numerical part, and then pull that out
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static decimal GetAFromStandardHeader( string Value, HeaderMassElementOrder Order ) {
            string Numbers, Characters;
            SplitNumbersAndCharacters( Value, Order, out Numbers, out Characters );

            decimal o;
            // Zero, negative or unparseable numbers give 0, which callers treat as no mass.
            if ( Misc.Parsing.TryParseDecimal( Numbers, out o ) && o > 0 ) {
                return o;
            }
            else {
                return 0;
            }
        }

        /// <summary>
        /// Splits a string into a numeric component and a text component.
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="Numbers"></param>
        /// <param name="Characters"></param>
        public static void SplitNumbersAndCharacters( string Value, HeaderMassElementOrder Order, out string Numbers, out string Characters ) {

            Value = Value.Trim();
            Numbers = "";
            Characters = "";

            for ( int i = 0 ; i < Value.Length ; i++ ) {
                // allow decimal points and digits
                if ( Value.Substring(i,1) == "." || Misc.Parsing.TryParseInt(Value.Substring(i,1), out _ ) ) {
                    Numbers += Value.Substring(i,1);
                }
                // Everything else is either a charged amount or symbol
                else {
                    Characters += Value.Substring(i,1);
                }
            }

            // Now look for order issues
            if ( Order == HeaderMassElementOrder.MassElement ) {
                if ( !Value.StartsWith( Numbers ) ) {
                    Characters = "";
                    Numbers = "";
                    return;
                }
            }
            else if ( Order == HeaderMassElementOrder.ElementMass ) {
                if ( !Value.StartsWith( Characters ) ) {
                    Characters = "";
                    Numbers = "";
                    return;
                }
            }

        }

    }


    
    
}
