using System;
using System.Runtime.InteropServices;
using Evtero.Images;

namespace Evtero.Graphics
{
	/// <summary>An image over pixels already in memory (a frame sheet cut or filtered on the CPU): the pixel array is
	/// pinned while the image lives, as PVRImage pins the data it reads.</summary>
	public class BitmapImage : Image
	{
		private readonly byte[] _pixels;
		private readonly int _width;
		private readonly int _height;
		private readonly SurfaceFormat _format;
		private readonly bool _premultipliedAlpha;
		private GCHandle _handle;

		public BitmapImage(byte[] pixels, int width, int height, SurfaceFormat format, bool premultipliedAlpha)
		{
			if (pixels == null)
				throw new ArgumentNullException("pixels");
			if (width < 0 || height < 0)
				throw new ArgumentOutOfRangeException(width < 0 ? "width" : "height");
			_pixels = pixels;
			_width = width;
			_height = height;
			_format = format;
			_premultipliedAlpha = premultipliedAlpha;
			_handle = GCHandle.Alloc(_pixels, GCHandleType.Pinned);
		}

		public byte[] Pixels
		{
			get { return _pixels; }
		}

		public override bool PremultipliedAlpha
		{
			get { return _premultipliedAlpha; }
		}

		public override SurfaceFormat GetFormat()
		{
			return _format;
		}

		public override int GetWidth()
		{
			return _width;
		}

		public override int GetHeight()
		{
			return _height;
		}

		public override IntPtr GetData()
		{
			return _handle.AddrOfPinnedObject();
		}

		protected override void Dispose(bool disposing)
		{
			if (_handle.IsAllocated)
				_handle.Free();
			base.Dispose(disposing);
		}
	}
}
