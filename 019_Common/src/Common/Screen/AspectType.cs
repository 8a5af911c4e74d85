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
        Ratio16X9OrBigger,
        Aspect4X3 = Ratio4X3,
        Aspect3X2 = Ratio3X2,
        Aspect5X3 = Ratio5X3,
        Aspect16X9 = Ratio16X9OrBigger,

        // value chosen
        Aspect19_5X9 = 5,

        // value chosen
        Ratio16X9 = Ratio16X9OrBigger,
        Ratio18X9 = 6,
        Ratio19_5X9 = Aspect19_5X9,
        Aspect18_5X9 = Ratio18X9
    }
}
