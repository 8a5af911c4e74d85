namespace Evtero.Models
{
    /// <summary>Image adjustment of a node: brightness and hue shift (0 = none), contrast and saturation (1 = none).</summary>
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

        /// <summary>The adjustment with the parents' applied (worked out by <see cref="CalculateWorldParams"/>).</summary>
        public float WorldBrightness { get; private set; }

        public float WorldContrast { get; private set; } = 1f;

        public float WorldSaturation { get; private set; } = 1f;

        public float WorldHue { get; private set; }

        /// <summary>Works out the world adjustment: shifts add up, factors multiply (no parent: the node's own).</summary>
        public void CalculateWorldParams(ColorCorrectionModel parent = null)
        {
            WorldBrightness = parent == null ? Brightness : parent.WorldBrightness + Brightness;
            WorldContrast = parent == null ? Contrast : parent.WorldContrast * Contrast;
            WorldSaturation = parent == null ? Saturation : parent.WorldSaturation * Saturation;
            WorldHue = parent == null ? Hue : parent.WorldHue + Hue;
        }
    }
}
