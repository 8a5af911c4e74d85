namespace Facebook.Common
{
    /// <summary>
    /// A pseudonym for "void" that can be used in place of "void" in generics.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Indicates that nothing should be executed in place of void.
        /// </summary>
        public static readonly Unit Nothing = new Unit();
    }
}
