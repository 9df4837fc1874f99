namespace LADRlib.ActionLog
{
    #region ActionLog enums

    /// <summary>
    /// enumerator for error levels
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary>
        /// Information - just for info
        /// </summary>
        Lv0_Info = 0,
        
        /// <summary>
        /// Warning - something might be a bit wrong, but not a problem for success 
        /// </summary>
        Lv1_Warning = 1,
        
        /// <summary>
        /// Error - first level of problems, should be fixed
        /// </summary>
        Lv2_Error = 2,
        
        /// <summary>
        /// Critical Error - problems that cause process halts
        /// </summary>
        Lv3_CriticalError = 3,
        
        /// <summary>
        /// Do not show this error, options ignore it
        /// </summary>
        DoNotShowAny = 4
    }
    
    /// <summary>
    /// Event handler to notify users when a new thing happens
    /// </summary>
    /// <param name="e"></param>
    public delegate void NewActionLogItemEventHandler(NewActionLogItemEventHandlerEventArgs e);

    #endregion

}
