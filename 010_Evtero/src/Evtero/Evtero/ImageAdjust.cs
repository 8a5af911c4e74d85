using System;
using System.Runtime.InteropServices;
namespace Evtero
{
	/// <summary>
	/// Specifies the image adjust such as brightness, contrast, saturation and hue.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ImageAdjust : IEquatable<ImageAdjust>
	{
		/// <summary>
		/// Normal image adjusting - no changes.
		/// </summary>
		public static readonly ImageAdjust Normal = new ImageAdjust(0f, 1f, 1f, 0f);

		/// <summary>
		/// Brightness level of color.
		/// </summary>
		public float Brightness;

		/// <summary>
		/// Contrast level of color texture.
		/// </summary>
		public float Contrast;

		/// <summary>
		/// Saturation level of color texture.
		/// </summary>
		public float Saturation;

		/// <summary>
		/// Hue shift modifer of color texture.
		/// </summary>
		public float Hue;
		
		/// <summary>
		/// Constructs image adjust with supplied values.
		/// </summary>
		/// <param name="brightness">Brightness level of color.</param>
		/// <param name="contrast">Contrast level of color.</param>
		/// <param name="saturation">Saturation level of color.</param>
		/// <param name="hue">Hue shift modifier of color.</param>
		public ImageAdjust(float brightness, float contrast, float saturation, float hue)
		{
			Brightness = brightness;
			Contrast = contrast;
			Saturation = saturation;
			Hue = hue;
		}
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="adjust">Source image adjust.</param>
		public ImageAdjust(ImageAdjust adjust)
		{
			Brightness = adjust.Brightness;
			Contrast = adjust.Contrast;
			Saturation = adjust.Saturation;
			Hue = adjust.Hue;
		}
		
		/// <summary>
		/// Indicates whether the current image adjust is equal to another image adjust.
		/// </summary>
		/// <param name="other">An image adjust to compare with this image adjust.</param>
		/// <returns>true if the current image adjust is equal to the other parameter; otherwise, false.</returns>
		public bool Equals(ImageAdjust other)
		{
			return Brightness == other.Brightness && Contrast == other.Contrast
			&& Saturation == other.Saturation && Hue == other.Hue;
		}
	}
}
