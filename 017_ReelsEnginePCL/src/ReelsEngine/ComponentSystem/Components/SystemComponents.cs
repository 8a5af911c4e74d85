/*
 * Estimates frames per second by averaging frame time over a fixed number of updates, capping the
 * result at 60. Elapsed time and the frame count accumulate across Update calls and reset after
 * each sample window.
 */
using System;
using Evtero;
using Evtero.Components;
using ReelsEngine.Components;

namespace ReelsEngine
{
	class FrameCounter : IUpdateable
	{
		private readonly int _frameSampleCount;
		private TimeSpan _span;
		private int _frameCounter;
		private float _currentFps;
		
		public FrameCounter(int frameSampleCount)
		{
			_frameSampleCount = frameSampleCount;
			CurrentFPS = 60;
		}
		
		
		public int FrameSampleCount
		{
			get { return _frameSampleCount; }
		}
		
		private float CurrentFPS
		{
			set { _currentFps = value; }
		}
		
		#region IUpdateable members
		public bool Active { get; set; }
		bool IUpdateable.Enabled { get { return Active; } }
		public int UpdateOrder { get; set; }
		public event Action<IUpdateable> UpdateOrderChanged;
		public event Action<IUpdateable> ActiveChanged;
		#endregion
		
		public void Update(GameTime time)
		{
			_span += time.ElapsedTime;
			if (++_frameCounter >= FrameSampleCount)
			{
				// For example, 30 frames over 600 ms give 20 ms per frame, so 1000/20 = 50 fps. A
				// frame time of 10 ms would give 100, which is stored as 60.
				var timesMS = (float) (_span.TotalMilliseconds / _frameCounter);
				float fps = 1000;
				
				if (timesMS > float.MinValue)
				{
					fps /= timesMS;
				}
				
				CurrentFPS = (fps > 60) ? 60 : fps;
				_frameCounter = 0;
				_span = TimeSpan.Zero;
			}
		}
	}
	
}
