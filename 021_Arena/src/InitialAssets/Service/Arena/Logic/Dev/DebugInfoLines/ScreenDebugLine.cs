/*
 * Debug line that shows the current display mode's aspect ratio and size together with the
 * projection planes, using a format string that ends with the given resource format.
 */
using Evtero.Graphics;
using Evtero.Platform;
using SYDENOR.Common;
using SYDENOR.Common.DebugInfo;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
	public class ScreenDebugLine : DebugLine
	{
		private readonly string _format;
		private readonly IGameView _adapter;
		private readonly IGraphicsDevice _device;
		private readonly IDeviceContext _deviceContext;

		public ScreenDebugLine(int priority, ResourceFormat resFormat, IGameView adapter, IGraphicsDevice device, IDeviceContext deviceContext):
			base(priority, 60)
		{
			_adapter = adapter;
			_device = device;
			_deviceContext = deviceContext;
			_format = "Size(@{0:F3}) Mode({1:x}@{2:F3}) Coord{3:x}" + resFormat;
		}

		protected override void UpdateDebugLine(float gameTime)
		{
			Evtero.Size resolution = _adapter.CurrentDisplayMode.Size;
            var plane = _deviceContext.ProjectionState.Description.Planes;
            // The float cast avoids integer division: 1920 by 1080 gives 1.778 under F3 instead of
            // 1.
            var screenRatio = (float)resolution.Width / resolution.Height;
            var graphicsRatio = (float)resolution.Width / resolution.Height;
            // The arguments fill format slots 0 to 3 in order: ratio, display size, ratio, planes.
            var message = string.Format(_format, screenRatio, resolution, graphicsRatio, plane);
            Update(message);
		}
	}
}
