/*
 * Builds a parallax layout config from its DTO.
 */
namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public interface IParallaxLayoutConfigBuilder
    {
        ParallaxLayoutConfig Build(ParallaxLayoutConfigDto configDto);
    }
}
