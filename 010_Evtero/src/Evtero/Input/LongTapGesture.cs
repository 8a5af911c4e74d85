/*
 * Recognizes a touch held for Duration without moving more than MaxDistance. It uses a one-shot
 * timer whose callback runs through the synchronization context when one is given.
 */
using System;
using System.Threading;

namespace Evtero.Input
{
	public class LongTapGesture : ITouchListener
	{
		/// <summary>
		/// These are static, so the thresholds are shared by every instance.
		/// </summary>
		public static int Duration = 800;
		public static int MaxDistance = 20;

		private readonly SynchronizationContext _context;
		private Timer _timer;
		private Touch _begin;
		private int _generation;

		public LongTapGesture(SynchronizationContext context)
		{
			_context = context;
		}

		public event Action<Touch> LongTap;

		public void Begin(Touch begin)
		{
			Stop();
			_begin = begin;
			int generation = _generation;
			// The captured generation lets Fire ignore a timer callback that was already queued or
			// posted before a later Stop.
			_timer = new Timer(o => Post(() => Fire(generation)), null, Duration, Timeout.Infinite);
		}

		public void Move(Touch begin, Touch move)
		{
			if (_begin != null && begin.Id == _begin.Id && GestureMath.Distance(begin, move) > MaxDistance)
				Stop();
		}

		public void End(Touch begin, Touch up)
		{
			if (_begin != null && begin.Id == _begin.Id)
				Stop();
		}

		public void Cancel()
		{
			Stop();
		}

		private void Fire(int generation)
		{
			Touch begin = _begin;
			if (generation != _generation || begin == null)
				return;

			Stop();
			if (LongTap != null)
				LongTap(begin);
		}

		private void Post(Action action)
		{
			if (_context != null)
				_context.Post(o => action(), null);
			else
				action();
		}

		private void Stop()
		{
			// Bumping the generation invalidates any pending callback. Begin calls this first, so
			// a new touch replaces the old one.
			_generation++;
			_begin = null;
			if (_timer != null)
			{
				_timer.Dispose();
				_timer = null;
			}
		}
	}
}
