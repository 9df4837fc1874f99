namespace LADRlib.Misc
{
    /// <summary>
    /// How several conditions combine in a selection (for example "reference materials holding
    /// all / any of these elements").
    /// </summary>
    public static class Logic
    {
        public enum Operator
        {
            /// <summary>Every condition must hold.</summary>
            AND,
            /// <summary>At least one condition must hold.</summary>
            OR
        }
    }
}
