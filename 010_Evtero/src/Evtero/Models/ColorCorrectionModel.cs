/*
 * Holds local color adjustments and combines them with a parent's combined values into world
 * values. Brightness and hue add up along the chain, while contrast and saturation multiply, so
 * the defaults of 0 and 1 leave a parent's values unchanged.
 */
namespace Evtero.Models
{
    public class ColorCorrectionModel : AbstractModel
    {
        public ColorCorrectionModel()
        {
            Contrast = 1f;
            Saturation = 1f;
        }

        public float Brightness { get; set; }

        public float Contrast { get; set; }

        public float Saturation { get; set; }

        public float Hue { get; set; }

        public float WorldBrightness { get; private set; }

        public float WorldContrast { get; private set; } = 1f;

        public float WorldSaturation { get; private set; } = 1f;

        public float WorldHue { get; private set; }

        /// <summary>
        /// Does not recurse, so the parent's world values must be computed first; a parent contrast
        /// of 0.5 with a local 2 gives a world contrast of 1.
        /// </summary>
        public void CalculateWorldParams(ColorCorrectionModel parent = null)
        {
            WorldBrightness = parent == null ? Brightness : parent.WorldBrightness + Brightness;
            WorldContrast = parent == null ? Contrast : parent.WorldContrast * Contrast;
            WorldSaturation = parent == null ? Saturation : parent.WorldSaturation * Saturation;
            WorldHue = parent == null ? Hue : parent.WorldHue + Hue;
        }
    }
}
