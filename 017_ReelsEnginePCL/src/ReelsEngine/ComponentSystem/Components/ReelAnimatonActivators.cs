/*
 * Defines the argument bundle handed to reel animation activators and a composite that fans each
 * call out to a list of activators. The composite calls its children in list order and reports
 * their durations added together.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using ReelsEngine.View;

namespace ReelsEngine
{
	public class ReelActivatorParameters : IReelActivatorParameters
	{
		public int ReelNumber { get; private set; }

		public int IconPosition { get; private set; }

		public int IconIndex { get; private set; }

		public int AnimationNumber { get; private set; }

		
		public ReelActivatorParameters(int reel, int position, int level, int animation)
		{
			ReelNumber = reel;
			IconPosition = position;
			IconIndex = level;
			AnimationNumber = animation;
		}

		public ReelActivatorParameters(int reel, int position, int level)
			: this(reel, position, level, 0)
		{
		}

		/// <summary>
		/// The second argument goes into AnimationNumber, and position and IconIndex are set to 0.
		/// With no arguments, reel and AnimationNumber are -1.
		/// </summary>
		public ReelActivatorParameters(int reel = -1, int stickyRespinsCounter = -1)
			: this(reel, 0, 0, stickyRespinsCounter)
		{
		}
	}

	public class CompositeReelAnimationActivator : IReelAnimationActivator
	{
		private IList<IReelAnimationActivator> _wrapedActivators;

		public CompositeReelAnimationActivator(IList<IReelAnimationActivator> wrapedActivators)
		{
			_wrapedActivators = wrapedActivators;
		}

		/// <summary>
		/// The params array itself becomes the list, since casting an array to IList keeps the same
		/// object.
		/// </summary>
		public CompositeReelAnimationActivator(params IReelAnimationActivator[] wrapedActivators) 
			: this((IList<IReelAnimationActivator>)wrapedActivators)
		{
			
		}

		/// <summary>
		/// The engine is stored only on the composite; the wrapped activators are not given it
		/// here.
		/// </summary>
		public ReelEngine Engine { set; get; }

		public void Start(IReelActivatorParameters parameters)
		{
			foreach (var activator in _wrapedActivators)
			{
				activator.Start(parameters);
			}
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			foreach (var activator in _wrapedActivators)
			{
				activator.Stop(parameters);
			}
		}

		public float AnimationDuration(IReelActivatorParameters parameters)
		{
			var duration = 0f;
			foreach (var activator in _wrapedActivators)
			{
				duration += activator.AnimationDuration(parameters);
			}
			// The sum of every child's duration, for example 0.5 and 1.2 give 1.7. An empty list
			// gives 0.
			return duration;
		}
	}
		
}
