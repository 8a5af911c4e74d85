/*
 * Stateless translations from the engine's graphics enums to OpenTK ES 2.0 values, for use when
 * creating GL resources and applying state. Most switches end in a default branch, so any value
 * not listed maps to one fixed GL value instead of throwing.
 */
using Evtero.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
	internal static class GLHelper20
	{
		/// <summary>
		/// Only StaticDraw maps to static; every other usage becomes DynamicDraw.
		/// </summary>
		public static All BufferUsage2GL(BufferUsage usage)
		{
			return usage == BufferUsage.StaticDraw ? All.StaticDraw : All.DynamicDraw;
		}

		/// <summary>
		/// Asks GL for a single new framebuffer name and returns it.
		/// </summary>
		public static int GenFramebuffer()
		{
			int framebuffer;
			GL.GenFramebuffers(1, out framebuffer);
			return framebuffer;
		}

		public static int GetUniformLocation(int program, string name)
		{
			return GL.GetUniformLocation(program, name);
		}

		/// <summary>
		/// Gives the pixel format, which pairs with the data type from PixelType2GL: Rgb565 becomes
		/// Rgb plus UnsignedShort565, while Argb4444 falls to the default Rgba plus
		/// UnsignedShort4444. The PVRTC formats map to the IMG compressed enums.
		/// </summary>
		public static All Format2GL(SurfaceFormat format)
		{
			switch (format)
			{
				case SurfaceFormat.Rgb888:
				case SurfaceFormat.Rgb565:
					return All.Rgb;
				case SurfaceFormat.Luminance:
					return All.Luminance;
				case SurfaceFormat.LuminanceAlpha:
					return All.LuminanceAlpha;
				case SurfaceFormat.Alpha:
					return All.Alpha;
				case SurfaceFormat.RgbPvrtc2:
					return All.CompressedRgbPvrtc2Bppv1Img;
				case SurfaceFormat.RgbaPvrtc2:
					return All.CompressedRgbaPvrtc2Bppv1Img;
				case SurfaceFormat.RgbPvrtc4:
					return All.CompressedRgbPvrtc4Bppv1Img;
				case SurfaceFormat.RgbaPvrtc4:
					return All.CompressedRgbaPvrtc4Bppv1Img;
				default:
					return All.Rgba;
			}
		}

		/// <summary>
		/// Every format not listed, such as Rgba8888 or Alpha, uses UnsignedByte per channel.
		/// </summary>
		public static All PixelType2GL(SurfaceFormat format)
		{
			switch (format)
			{
				case SurfaceFormat.Rgb565:
					return All.UnsignedShort565;
				case SurfaceFormat.Rgba4444:
				case SurfaceFormat.Argb4444:
					return All.UnsignedShort4444;
				case SurfaceFormat.Rgba5551:
				case SurfaceFormat.Argb1555:
					return All.UnsignedShort5551;
				default:
					return All.UnsignedByte;
			}
		}

		/// <summary>
		/// Any value not listed gives All.Always.
		/// </summary>
		public static All CompareFunc2GL(CompareFunction function)
		{
			switch (function)
			{
				case CompareFunction.Never: return All.Never;
				case CompareFunction.Less: return All.Less;
				case CompareFunction.LessOrEqual: return All.Lequal;
				case CompareFunction.Greater: return All.Greater;
				case CompareFunction.GreaterOrEqual: return All.Gequal;
				case CompareFunction.Equal: return All.Equal;
				case CompareFunction.NotEqual: return All.Notequal;
				default: return All.Always;
			}
		}

		/// <summary>
		/// Any value not listed gives All.Keep and leaves the stencil value unchanged.
		/// </summary>
		public static All StencilOperation2GL(StencilOperation operation)
		{
			switch (operation)
			{
				case StencilOperation.Zero: return All.Zero;
				case StencilOperation.Replace: return All.Replace;
				case StencilOperation.Increment: return All.Incr;
				case StencilOperation.Decrement: return All.Decr;
				case StencilOperation.Invert: return All.Invert;
				default: return All.Keep;
			}
		}

		/// <summary>
		/// Only SubtractSrc selects reverse subtraction (destination minus source); every other
		/// value adds.
		/// </summary>
		public static All BlendFunction2GL(BlendFunction function)
		{
			return function == BlendFunction.SubtractSrc ? All.FuncReverseSubtract : All.FuncAdd;
		}

		/// <summary>
		/// The default branch returns OneMinusDstAlpha for any factor not listed above.
		/// </summary>
		public static All BlendFactor2GL(BlendFactor factor)
		{
			switch (factor)
			{
				case BlendFactor.Zero: return All.Zero;
				case BlendFactor.One: return All.One;
				case BlendFactor.SourceColor: return All.SrcColor;
				case BlendFactor.InverseSourceColor: return All.OneMinusSrcColor;
				case BlendFactor.SourceAlpha: return All.SrcAlpha;
				case BlendFactor.InverseSourceAlpha: return All.OneMinusSrcAlpha;
				case BlendFactor.DestinationColor: return All.DstColor;
				case BlendFactor.InverseDestinationColor: return All.OneMinusDstColor;
				case BlendFactor.DestinationAlpha: return All.DstAlpha;
				default: return All.OneMinusDstAlpha;
			}
		}

		/// <summary>
		/// Anything other than Nearest and NearestMipMapLinear filters linearly.
		/// </summary>
		public static All Filter2GL(TextureFilter filter)
		{
			switch (filter)
			{
				case TextureFilter.Nearest: return All.Nearest;
				case TextureFilter.NearestMipMapLinear: return All.NearestMipmapLinear;
				default: return All.Linear;
			}
		}

		/// <summary>
		/// Wrap repeats, Mirror mirrors, and any other mode clamps to the edge.
		/// </summary>
		public static All AddressMode2GL(TextureAddressMode mode)
		{
			switch (mode)
			{
				case TextureAddressMode.Wrap: return All.Repeat;
				case TextureAddressMode.Mirror: return All.MirroredRepeat;
				default: return All.ClampToEdge;
			}
		}
	}
}
