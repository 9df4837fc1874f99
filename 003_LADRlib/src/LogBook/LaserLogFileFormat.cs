namespace LADRlib.LogBook
{
    /// <summary>
    /// Known laser log file formats
    /// </summary>
    public enum LaserLogFileFormat
    {
        /// <summary>
        /// Explicit values keep saved format choices stable.
        /// </summary>
        Unknown = 0,
        GeoStar_Verbose_v1 = 1,
        Geostar_CSV_v1 = 2,
        ESI_v1 = 3,
        Teledyne_v1 = 4
    }
}
