using System.Runtime.CompilerServices;

// The forms of LorsaNor show the program's branding images, whose generated resource class
// (LADRlibBrandingData) is internal.
[assembly: InternalsVisibleTo("LorsaNor")]
