namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    /// <summary>
    /// Mapping on JSON layout config struct
    /// </summary>
    public class ParallaxLayoutConfigDto : ParallaxLayerDataDto
    {

    }
}
