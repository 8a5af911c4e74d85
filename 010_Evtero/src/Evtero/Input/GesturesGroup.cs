/*
 * Touch listener group that builds one tap, one long-tap and one swipe recognizer and registers
 * each with itself through TouchListenerRef. Only the long-tap recognizer receives the
 * synchronization context, which it uses for its timer callback.
 */
using System.Threading;

namespace Evtero.Input
{
	public class GesturesGroup : TouchListenerGroup
	{
		public GesturesGroup(SynchronizationContext context)
		{
			Tap = new TouchListenerRef<TapGesture>(this, new TapGesture());
			LongTap = new TouchListenerRef<LongTapGesture>(this, new LongTapGesture(context));
			Swipe = new TouchListenerRef<SwipeGesture>(this, new SwipeGesture());
		}

		public TouchListenerRef<TapGesture> Tap { get; private set; }

		public TouchListenerRef<LongTapGesture> LongTap { get; private set; }

		public TouchListenerRef<SwipeGesture> Swipe { get; private set; }
	}
}
