/*
 * Holds one feature's data object and context, and passes both to an action source whenever an
 * animation is requested by id. Build turns a spin response into the data object through the
 * builder. SetFeatureContext stores the context and initializes the action source with it.
 * CreateAnimationById hands over whatever is stored at call time, so a call before
 * SetFeatureContext or Build passes null for the missing value. FeatureContext bundles scene
 * resources, an event dispatcher, an optional reel position and an optional animation player in
 * readonly fields.
 */
using System;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core
{
	public class Container<TDto> : IContainer
		where TDto : class
	{
		private readonly IBuilder<TDto> _builder;
		private readonly IActionSource<TDto> _actionSource;

		private TDto _dto;
		private FeatureContext _featureContext;
		

		public Container(IBuilder<TDto> builder, IActionSource<TDto> actionSource)
		{
			if (builder == null)
			{
				throw new ArgumentNullException($"'{nameof(builder)}' can't be null!");
			}

			_builder = builder;

			if (actionSource == null)
			{
				throw new ArgumentNullException($"'{nameof(actionSource)}' can't be null!");
			}

			_actionSource = actionSource;
		}

		public AbstractIntervalAction CreateAnimationById(string id)
		{
			// Both values are read at call time, so an animation created after a later Build or
			// SetFeatureContext sees the newer data.
			return _actionSource.GetAnimationById(id, _featureContext, _dto);
		}

		public void SetFeatureContext(FeatureContext featureContext)
		{
			if (featureContext == null)
			{
				throw new ArgumentNullException($"'{nameof(featureContext)}' can't be null!");
			}

			_featureContext = featureContext;
			// Initialization runs on every call, so setting a new context also re-initializes the
			// action source with it.
			_actionSource.Initialize(featureContext);
		}

		public void Build(SpinResponseEx response)
		{
			// Replaces the previous data object; animations created earlier keep whatever the
			// action source captured from the old one.
			_dto = _builder.Build(response);
		}
	}
	
	public class FeatureContext
	{
		public readonly System.Collections.Generic.Dictionary<string, Evtero.Scene.V3.AbstractNode> Resources;
		public readonly ISlotEventDispatcher Dispatcher;
		public readonly PositionOnReelsDto PositionOnReelsDto;
		public readonly IChannelControllable AnimationPlayer;

		public FeatureContext(System.Collections.Generic.Dictionary<string, Evtero.Scene.V3.AbstractNode> resources, ISlotEventDispatcher dispatcher, PositionOnReelsDto positionOnReelsDto = null, IChannelControllable animationPlayer = null)
		{
			Resources = resources;
			Dispatcher = dispatcher;
			PositionOnReelsDto = positionOnReelsDto;
			AnimationPlayer = animationPlayer;
		}
	}
}
