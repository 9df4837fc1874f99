namespace LADRlib.Processing
{
    /// <summary>
    /// Known types of polyatomic and multiply charged species
    /// </summary>
    public enum PolyAtomicType
    {
        /// <summary>
        /// The member name is spelled as written and must be matched exactly by any parsing.
        /// </summary>
        Oxide,
        Argide,
        Hydroxide,
        Flouide,
        DoubleCharge,
        TripleCharge
    }
}
