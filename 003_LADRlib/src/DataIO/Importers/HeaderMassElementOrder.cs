namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Any is the implicit 0 and the default, meaning no order is enforced.
    /// </summary>
    public enum HeaderMassElementOrder
    {
        /// <summary>
        /// Any order, or no expectation
        /// </summary>
        Any,
        /// <summary>
        /// Mass first then element, i.e. 202Hg/100Pd
        /// </summary>
        MassElement,
        /// <summary>
        /// 100Pd/202Hg
        /// </summary>
        ElementMass
    }
}
