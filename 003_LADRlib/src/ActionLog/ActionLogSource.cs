namespace LADRlib.ActionLog
{
    /// <summary>
    /// Which log an action log item came from, as ActionLog.SetSource stamps it on the items so
    /// that a merged list can tell them apart.
    /// </summary>
    public static class ActionLogSource
    {
        public const int Project = 0;
        public const int System = 1;
    }
}
