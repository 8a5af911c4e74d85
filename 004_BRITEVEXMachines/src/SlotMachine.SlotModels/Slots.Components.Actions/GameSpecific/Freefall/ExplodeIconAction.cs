/*
 * Plays the explosion animation on one icon and then hides it. Build runs on the first Begin
 * through BaseAction and finds the icon's reel position. It then sets a wait to the animation's
 * length. The returned sequence is: start the animation, wait, stop the animation, hide the
 * entity.
 */
#region usings

using System.Collections.Generic;
using Evtero.Entities;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

#endregion

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class ExplodeIconAction : BaseAction
	{
		private const string BangAnimName = "anim1";

		private readonly FreeFallReelsEngine _engine;
		private readonly List<List<int>> _viewReels;
		private readonly IList<SetArray<int>> _reels;
		private readonly int _reel;
		private readonly int _lineIdx;


		internal ExplodeIconAction(FreeFallReelsEngine engine, List<List<int>> viewReels, IList<SetArray<int>> reels, int reel, int lineIdx)
		{
			_engine = engine;
			_viewReels = viewReels;
			_reels = reels;
			_reel = reel;
			_lineIdx = lineIdx;
		}

		protected override AbstractIntervalAction Build()
		{
			// _lineIdx is mapped through the reel's index array to the position used for both the
			// icon lookup and every engine call below.
			int idx = _reels[_reel].Array[_lineIdx];
			float delay = 0;
			var seq = new List<AbstractIntervalAction>();

			Evtero.Scene.SceneObject sceneIcon = _engine.IconModel.Icon(0, _viewReels[_reel][idx], true);
			AbstractIntervalAction action;
			if (sceneIcon != null)
			{
				// Without the icon or its animation the delay stays 0, so stop follows start with
				// no pause.
				if (sceneIcon.Actions.TryGetValue(BangAnimName, out action))
				{
					delay = action.Duration;
				}
			}

			seq.Add(ActionPlans.Line.StartAnimationOnIcon(_engine, _reel, idx, BangAnimName));
			seq.Add(new EmptyAction {Duration = delay});

			// The entity is looked up now, at build time, and the hide step later acts on this
			// captured entity.
			Entity hidenEntity = _engine.GetStopedEntity(_reel, idx);
			seq.Add(ActionPlans.Line.StopAnimationOnIcon(_engine, _reel, idx, BangAnimName));
			seq.Add(new FuncAction(() =>
			{
				_engine.HideEntity(hidenEntity);
            }));

			return new SequenceAction(seq);
		}
	}
}
