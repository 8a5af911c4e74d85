/*
 * Platform game view that raises adapter ready, lost, begin-frame and buffer-swap events, reports
 * its status, rendering API, screen size and refresh rate, and swaps buffers.
 */
using System;

namespace Evtero.Graphics {
	public interface IGraphicsAdapter : Evtero.Platform.IGameView {
		event Action AdapterReady;
		event Action AdapterLost;
		event Action BeginFrame;
		event Action SwappingBuffers;

		GraphicsAdapterStatus Status {get;}
		RenderingApi RenderingApi {get;}
		Size ScreenSize {get;}
		float ScreenRefreshRate {get;}

		void SwapBuffers();
	}
}
