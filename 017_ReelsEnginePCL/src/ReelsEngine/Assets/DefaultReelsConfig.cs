/*
 * Holds reel layout values set by the caller, with FPS defaulting to 60 and Offset left at its
 * default value. Every reel gets the same easing curves, whatever index is passed: a sine ease-out
 * for starting and a back ease-in-out for stopping.
 */
using Evtero;
using static Evtero.Tweeners;
using System;

namespace ReelsEngine
{
	public class DefaultReelsConfig : IReelsConfig
	{
		public Vector2D SlotSize { get; set; }
		public Vector2D SymbolSize { get; set; }
		public Vector2D Offset { get; set; }
		public float FPS { get; set; }
		public int ReelCount { get; set; }
		public int LineCount { get; set; }
		
		private Func<float, float, float, float>[] startEasings;
		private Func<float, float, float, float>[] stopEasings;
		
		public DefaultReelsConfig(Vector2D slotSize, Vector2D symbolSize, int reelCount, int lineCount)
		{
			startEasings = new Func<float, float, float, float>[reelCount];
			stopEasings = new Func<float, float, float, float>[reelCount];
			SlotSize = slotSize;
			SymbolSize = symbolSize;
			ReelCount = reelCount;
			LineCount = lineCount;
			FPS = 60;
		}
		
		public Func<float, float, float, float> GetStartEasing(int reelIndex)
		{
			return Sine.EaseOut;
		}

		public Func<float, float, float, float> GetStopEasing(int reelIndex)
		{
			return Back.EaseInOut;
		}
	}
}
