/*
 * Keeps one shared index buffer that describes consecutive quads; it is built when the graphics
 * device is ready and disposed when the device is lost. Initialize attaches to a device, moving
 * the event subscriptions off any previous device, and builds the buffer at once if the device is
 * already usable.
 */
namespace Evtero.Graphics
{
	public static class StaticIndexBuffer
	{
		private const int MaxIndices = ushort.MaxValue;
		private const int IndicesArraySize = 65536;
		private static IndexBuffer _indexBuffer;
		private static IGraphicsDevice _device;

		/// <summary>
		/// Initializes the specified device.
		/// </summary>
		/// <param name="device">The device.</param>
		public static void Initialize(IGraphicsDevice device)
		{
			if (_device != null)
			{
				_device.DeviceReady -= OnDeviceReady;
				_device.DeviceLost -= OnDeviceLost;
			}

			_device = device;
			_device.DeviceReady += OnDeviceReady;
			_device.DeviceLost += OnDeviceLost;

			if (device.Status == GraphicsDeviceStatus.Normal)
			{
				AdjustIndexBufferSize();
			}
		}

		/// <summary>
		/// Deinitializes this instance.
		/// </summary>
		public static void Deinitialize()
		{
			// Only the buffer is disposed; the device events stay subscribed, so a later
			// DeviceReady builds it again.
			if (_indexBuffer != null)
			{
				_indexBuffer.Dispose();
				_indexBuffer = null;
			}
		}

		/// <summary>
		/// Gets the index buffer.
		/// </summary>
		/// <value>The index buffer.</value>
		public static IndexBuffer IndexBuffer
		{
			get { return _indexBuffer; }
		}

		/// <summary>
		/// Re-adjust the size of the index buffer to hold a sufficient amount of indices
		/// </summary>
		private static void AdjustIndexBufferSize()
		{
			if (_indexBuffer != null)
			{
				_indexBuffer.Dispose();
			}

			ushort startIndex = 0;
			ushort[] indices = new ushort[IndicesArraySize];
			int i = 0;
		
			// Each pass writes six indices for quad vertices n..n+3, as triangles (n,n+1,n+2) and
			// (n,n+2,n+3). The loop stops once i reaches 65532, after 10922 quads, so the last
			// four of the 65536 entries stay zero.
			while (i + 5 < MaxIndices)
			{
				indices[i++] = startIndex;
				indices[i++] = (ushort)(startIndex + 1);
				indices[i++] = (ushort)(startIndex + 2);

				indices[i++] = startIndex;
				indices[i++] = (ushort)(startIndex + 2);
				indices[i++] = (ushort)(startIndex + 3);

				startIndex += 4;
			}

			_indexBuffer = _device.CreateIndexBuffer(IndexSize.UnsignedShort, IndicesArraySize, BufferUsage.StaticDraw);
			_indexBuffer.SetData(indices);
		}

		#region Device events

		private static void OnDeviceReady()
		{
			AdjustIndexBufferSize();
		}

		private static void OnDeviceLost()
		{
			if (_indexBuffer != null)
			{
				_indexBuffer.Dispose();
				_indexBuffer = null;
			}
		}
		#endregion
	}
}
