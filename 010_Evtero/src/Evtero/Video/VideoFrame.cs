/*
 * Holds GPU textures for one decoded YUV frame: a full-size luminance plane, two half-size chroma
 * planes and, for videos with alpha, a full-size alpha plane. FrameNumber records which frame is
 * loaded, with -1 meaning none, and Fits lets callers reuse a frame whenever a description's size
 * and alpha flag match. Without a device or with a non-positive size no textures are created and
 * the plane properties stay null.
 */
using System;
using Evtero.Ext;
using Evtero.Graphics;

namespace Evtero.Video
{
	public sealed class VideoFrame : IDisposable
	{
		public VideoFrame(IGraphicsDevice device, VideoDescription description)
		{
			Width = (int)description.FrameWidth;
			Height = (int)description.FrameHeight;
			HasAlpha = description.HasAlpha;
			FrameNumber = -1;
			UVTexCoordScale = Vector2D.One;

			if (device == null || Width <= 0 || Height <= 0)
				return;

			// Chroma dimensions round up so odd sizes are covered, e.g. 5x3 luma gives 3x2 chroma.
			int chromaWidth = (Width + 1) / 2;
			int chromaHeight = (Height + 1) / 2;
			FrameTexture = CreatePlane(device, Width, Height, 0);
			// Chroma planes start at 128, the middle of the byte range, luma at 0 and alpha at
			// 255, so an undecoded frame has defined contents.
			U = CreatePlane(device, chromaWidth, chromaHeight, 128);
			V = CreatePlane(device, chromaWidth, chromaHeight, 128);
			if (HasAlpha)
				A = CreatePlane(device, Width, Height, 255);
		}

		public Texture2D FrameTexture { get; private set; }

		public Texture2D U { get; private set; }

		public Texture2D V { get; private set; }

		public Texture2D A { get; private set; }

		public Vector2D UVTexCoordScale { get; set; }

		public int Width { get; private set; }

		public int Height { get; private set; }

		public bool HasAlpha { get; private set; }

		public int FrameNumber { get; set; }

		public bool Fits(VideoDescription description)
		{
			return description != null && Width == (int)description.FrameWidth && Height == (int)description.FrameHeight &&
				HasAlpha == description.HasAlpha;
		}

		public void Dispose()
		{
			FrameTexture.DisposeIfNotNull();
			U.DisposeIfNotNull();
			V.DisposeIfNotNull();
			A.DisposeIfNotNull();
			FrameTexture = U = V = A = null;
			FrameNumber = -1;
		}

		private static Texture2D CreatePlane(IGraphicsDevice device, int width, int height, byte value)
		{
			var texture = device.CreateTexture<Texture2D>(SurfaceFormat.Luminance, width, height, false);
			var data = new byte[width * height];
			if (value != 0)
			{
				for (int i = 0; i < data.Length; i++)
					data[i] = value;
			}
			texture.SetData(data);
			return texture;
		}
	}
}
