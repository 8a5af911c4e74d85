namespace SYDENOR.Common.Screen
{
    public enum AspectType
    {
        /// <summary>
        /// Smaller than 4 to 3.
        /// </summary>
        LessThan4X3,

        /// <summary>
        /// Ratio 5:4, 4:3.
        /// </summary>
        Ratio4X3,

        /// <summary>
        /// Ratio 3:2.
        /// </summary>
        Ratio3X2,

        /// <summary>
        /// Ratio 15:9.
        /// </summary>
        Ratio5X3,

        /// <summary>
        /// Ratio 16:9, 21:9, 32:9.
        /// </summary>
        Ratio16X9OrBigger
    }
}
