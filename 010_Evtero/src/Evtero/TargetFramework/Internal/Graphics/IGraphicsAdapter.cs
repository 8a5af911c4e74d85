using System;

namespace Evtero.Graphics {
	public interface IGraphicsAdapter {
		event Action AdapterReady;
		event Action AdapterLost;
		event Action<DisplayMode> DisplayModeChange;
		event Action BeginFrame;
		event Action SwappingBuffers;

		GraphicsAdapterStatus Status {get;}
		RenderingApi RenderingApi {get;}
		Size ScreenSize {get;}
		float ScreenRefreshRate {get;}
		DisplayMode CurrentDisplayMode {get;}

		void SwapBuffers();
	}
}
