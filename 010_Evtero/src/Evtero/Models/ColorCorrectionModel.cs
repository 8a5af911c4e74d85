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
    }
}
