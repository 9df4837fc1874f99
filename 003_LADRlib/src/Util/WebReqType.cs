namespace LADRlib.Util
{
    /// <summary>
    /// An enumerator for controlling the library used for web requests in LADR
    /// </summary>
    public enum WebReqType
    {
        /// <summary>
        /// Use the Microsoft.NET library, less powerful but bountifully supported and not likely to have networking block issues. Default setting for 2021-2022. 
        /// </summary>
        dotNET,
        
        /// <summary>
        /// Use the Rebex library, vastly more powerful but not as reliable for networking in workplaces/educational sites
        /// </summary>
        Rebex
    }
}
