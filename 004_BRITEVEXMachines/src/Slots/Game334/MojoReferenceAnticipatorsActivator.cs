/*
 * Shows per-reel anticipator animations by adding referenced scene objects to a shared render list
 * and driving their start and stop states. The constructor wraps each referenced object in its own
 * container. Start picks a container by icon id and reel, records it, and posts the start state
 * the first time a reel is anticipated. Stop removes one record and posts the stop state once no
 * record for that reel remains. Engine must be set before Start, which reads the symbol size from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	internal class MojoReferenceAnticipatorsActivator : IReelAnimationActivator
	{
		private readonly AnimationNameConvention _animationConvention;
		private readonly ReferenceAnticipatorsRenderObject _render;
		private readonly Vector2D _offset;
		private readonly List<float> _offsetsByReels;
		private readonly int _anticipatorPerIconCount;
		
		/// <summary>
		/// Each entry is (icon id, reel key, container), and the reel key is matched against reel %
		/// _anticipatorPerIconCount.
		/// </summary>
		private readonly List<Tuple<int, int, SceneObject>> _referencedObjects;
		/// <summary>
		/// Holds one record per Start call; a reel can hold several records, which is how Start and
		/// Stop find the first and last anticipator on it.
		/// </summary>
		private readonly List<ReelAnticipatorInfo?> _anticipatorsByReels;

		public ReelEngine Engine { get; set; }

		public MojoReferenceAnticipatorsActivator(List<Tuple<int, int, SceneObject>> referencedObjects, AnimationNameConvention animationConvention, ReferenceAnticipatorsRenderObject render, Vector2D offset, List<float> offsetsByReels, int anticipatorPerIconCount)
		{
			_animationConvention = animationConvention;
			_render = render;
			_offset = offset;
			_offsetsByReels = offsetsByReels;
			_anticipatorPerIconCount = anticipatorPerIconCount;
			
			_referencedObjects = new List<Tuple<int, int, SceneObject>>();
			_anticipatorsByReels = new List<ReelAnticipatorInfo?>();
			
			foreach (var item in referencedObjects)
			{
				var oldParent = item.Item3.SceneParent;

				var container = new ReferenceModelSceneObject(item.Item3.Game, null);
				// The object is detached without its component events being handled, then placed
				// under the container, which takes its old place in the parent.
				oldParent.RemoveChild(item.Item3, ComponentRemoveMode.DoNotHandleComponentEvents);
				container.AddChild(item.Item3);
				oldParent.AddChild(container);
				_referencedObjects.Add(new Tuple<int, int, SceneObject>(item.Item1, item.Item2, container));
			}
		}

		public void Start(IReelActivatorParameters parameters)
		{
			var iconId = parameters.IconIndex;
			if (_referencedObjects.All(o => o.Item1 != iconId))
				return;

			var reel = parameters.ReelNumber;

			// With _anticipatorPerIconCount 2, reel 3 uses key 1; each referenced icon id needs an
			// entry for every key, or First throws.
			var item = _referencedObjects.First(o => o.Item1 == iconId && o.Item2 == parameters.ReelNumber % _anticipatorPerIconCount);
			// For a 100x80 symbol, reel 2 and a reel factor of 0.5, the anticipator sits at
			// _offset plus (200, 40), so _offsetsByReels needs an entry for every reel.
			var anticipator = new ReferenceAnticipator()
			{
				Anticipator = item.Item3,
				Position = _offset + new Vector2D(reel * Engine.InternalConfig.SymbolSize.X, Engine.InternalConfig.SymbolSize.Y * _offsetsByReels[reel]),
				Reel = reel
			};
			_render.Anticipators.Add(anticipator);

			var reelAlreadyAnticipated = false;
			for (int i = 0; i < _anticipatorsByReels.Count; i++)
			{
				var a = _anticipatorsByReels[i];
				if (!a.HasValue || a.Value.ReelIndex != reel)
					continue;

				reelAlreadyAnticipated = true;
				break;
			}

			if (!reelAlreadyAnticipated)
			{
				var startStateName = _animationConvention.GetStartStateName();
				var obj = (SceneObject)item.Item3.Components.All[0];
				obj.PostStateMachineEvent(startStateName);
			}

			_anticipatorsByReels.Add(new ReelAnticipatorInfo(iconId, reel, item.Item3));
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			var reel = parameters.ReelNumber;

			// IconIndex -1 matches any icon on the reel; otherwise the icon id must match as well.
			var anticipator = _anticipatorsByReels.FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reel && (parameters.IconIndex == -1 || a.Value.IconId == parameters.IconIndex));
			if (!anticipator.HasValue)
				return;

			_anticipatorsByReels.Remove(anticipator);

			var renderedAnticipator = _render.Anticipators.FirstOrDefault(i => i.Anticipator == anticipator.Value.Anticipator && i.Reel == reel);
			if (renderedAnticipator != null)
				_render.Anticipators.Remove(renderedAnticipator);

			bool noneLeftOnReel = true;
			for (int i = 0; i < _anticipatorsByReels.Count; i++)
			{
				var other = _anticipatorsByReels[i];
				if (!other.HasValue || other.Value.ReelIndex != reel)
					continue;
				
				noneLeftOnReel = false;
				break;
			}

			// The stop state is posted only when this was the reel's last record, matching the
			// once-per-reel start in Start.
			if (!noneLeftOnReel)
				return;

			var stopStateName = _animationConvention.GetStopStateName();
			var obj = (SceneObject)anticipator.Value.Anticipator.Components.All[0];
			obj.PostStateMachineEvent(stopStateName);
		}

		/// <summary>
		/// Returns the length of the start state for the matching record, or 0 when there is no
		/// record or the state machine has no start state.
		/// </summary>
		public float AnimationDuration(IReelActivatorParameters parameters)
		{
			var reel = parameters.ReelNumber;

			var anticipator = _anticipatorsByReels.FirstOrDefault(a => a.HasValue && a.Value.ReelIndex == reel && (parameters.IconIndex == -1 || a.Value.IconId == parameters.IconIndex));
			if (anticipator.HasValue)
			{
				var obj = (SceneObject)anticipator.Value.Anticipator.Components.All[0];
				string startStateName = _animationConvention.GetStartStateName();
				if (obj.StateMachine.FindStateById(startStateName) != null)
					return obj.FindStateDuration(startStateName);
			}
			return 0.0f;
		}

		private struct ReelAnticipatorInfo
		{
			public readonly int IconId;
			public readonly int ReelIndex;
			public readonly SceneObject Anticipator;

			public ReelAnticipatorInfo(int iconId, int reelIndex, SceneObject anticipator)
			{
				IconId = iconId;
				ReelIndex = reelIndex;
				Anticipator = anticipator;
			}
		}
	}
}
