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

        // the names the machines' screen scale settings give the same ratios
        Aspect4X3 = Ratio4X3,
        Aspect3X2 = Ratio3X2,
        Aspect5X3 = Ratio5X3,
        Aspect16X9 = Ratio16X9OrBigger,

        // 19.5:9, which the screen scale settings keep apart from 16:9 (AspectRatio.Aspect19_5X9).
        // value chosen: no file of the sources gives it
        Aspect19_5X9 = 5,

        // the names the Unity room's AspectRatio (built with its ScreenManager) gives its named ratios: 16:9 is the one above,
        // 19.5:9 the one just named; 18:9 is its own. value chosen: no file of the sources gives it
        Ratio16X9 = Ratio16X9OrBigger,
        Ratio18X9 = 6,
        Ratio19_5X9 = Aspect19_5X9,

        // 022's ScenePathResolver's name for the 18:9 row (its scene fragment is AspectRatio.Aspect18X9's)
        Aspect18_5X9 = Ratio18X9
    }
}
