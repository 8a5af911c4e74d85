/*
 * Holds a node's local colour adjustments (brightness, contrast, saturation, hue and colour
 * offset) and combines them with a parent's already-combined values to get world values, which
 * ApplyParams then writes onto an effect. Every local setter sets Dirty, which tells the owner to
 * recompute. CalculateWorldParams reads the parent's world fields, so it must run on the parent
 * before the child. Brightness, hue and offset add down the hierarchy, while contrast and
 * saturation multiply.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Flash.Core;
using Evtero.Scene;

namespace Evtero.Scene
{
	public class ImageAdjustModel : IEffectModel, IModel
	{
		internal float brightness;

		internal float contrast;

		internal float saturation;

		internal float hue;

		/// <summary>
		/// The world fields hold this node's values combined with those of every ancestor. Only
		/// CalculateWorldParams writes them.
		/// </summary>
		internal float worldBrightness;

		internal float worldContrast;

		internal float worldSaturation;

		internal float worldHue;

		internal ColorF colorOffset;

		internal ColorF worldColorOffset;

		public bool Dirty;

		[InterfaceType(typeof(IBrightness))]
		public float Brightness
		{
			get
			{
				return brightness;
			}
			set
			{
				brightness = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IContrast))]
		public float Contrast
		{
			get
			{
				return contrast;
			}
			set
			{
				contrast = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(ISaturation))]
		public float Saturation
		{
			get
			{
				return saturation;
			}
			set
			{
				saturation = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IHue))]
		public float Hue
		{
			get
			{
				return hue;
			}
			set
			{
				hue = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IColorOffset))]
		public ColorF ColorOffset
		{
			get
			{
				return colorOffset;
			}
			set
			{
				colorOffset = value;
				Dirty = true;
			}
		}

		public float WorldBrightness
		{
			get
			{
				return worldBrightness;
			}
		}

		public float WorldContrast
		{
			get
			{
				return worldContrast;
			}
		}

		public float WorldSaturation
		{
			get
			{
				return worldSaturation;
			}
		}

		public float WorldHue
		{
			get
			{
				return worldHue;
			}
		}

		public ColorF WorldColorOffset
		{
			get
			{
				return worldColorOffset;
			}
		}

		/// <summary>
		/// Each default is the neutral value for its combine rule: 0 for the added brightness and
		/// hue, and 1 for the multiplied contrast and saturation. A new child therefore leaves its
		/// parent's look unchanged. Dirty starts true so the first update computes the world
		/// values.
		/// </summary>
		public ImageAdjustModel()
		{
			brightness = 0f;
			contrast = 1f;
			saturation = 1f;
			hue = 0f;
			worldBrightness = 0f;
			worldContrast = 1f;
			worldSaturation = 1f;
			worldHue = 0f;
			Dirty = true;
		}

		/// <summary>
		/// Sets only the parameters whose interface the effect implements, so one model can feed
		/// effects that support any subset of the adjustments.
		/// </summary>
		public void ApplyParams(Effect effect)
		{
			if (effect is IBrightness)
			{
				(effect as IBrightness).BrightnessFactor = worldBrightness;
			}
			if (effect is IContrast)
			{
				(effect as IContrast).ContrastScale = worldContrast;
			}
			if (effect is ISaturation)
			{
				(effect as ISaturation).SaturationScale = worldSaturation;
			}
			if (effect is IHue)
			{
				(effect as IHue).HueAngle = worldHue;
			}
			if (effect is IColorOffset)
			{
				(effect as IColorOffset).Color = worldColorOffset;
			}
		}

        public void CalculateWorldParams(ImageAdjustModel parentModel)
		{
			if (parentModel != null)
			{
				// A dirty parent also marks this model dirty, so a change keeps flowing to
				// descendants in the same pass.
				Dirty |= parentModel.Dirty;
				worldBrightness = parentModel.worldBrightness + brightness;
				// Example: a parent world contrast of 0.5 and a local contrast of 2 give 1, while
				// a parent world brightness of 0.1 and a local brightness of 0.2 give 0.3.
				worldContrast = parentModel.worldContrast * contrast;
				worldSaturation = parentModel.worldSaturation * saturation;
				worldHue = parentModel.worldHue + hue;
				ColorF.Add(ref parentModel.worldColorOffset, ref colorOffset, out worldColorOffset);
			}
			else
			{
				// With no parent, the world values are copies of the local ones.
				worldBrightness = brightness;
				worldContrast = contrast;
				worldSaturation = saturation;
				worldHue = hue;
				worldColorOffset = colorOffset;
			}
		}
	}
}
