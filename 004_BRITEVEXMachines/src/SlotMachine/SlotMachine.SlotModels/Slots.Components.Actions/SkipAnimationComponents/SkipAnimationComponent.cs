/*
 * Lets a skip button cut short registered animation sequences. The button's trigger dispatches a
 * SkipAnimationEvent through the parent. HandleEvent catches the event and calls SkipActions,
 * which switches the SwitchableActionSource of each unfinished registered action to its "skip"
 * item. Actions are registered with AddActionToSkip, and the list is emptied after every skip. The
 * button handler is attached in OnStart and detached in OnStop.
 */
#region

using System.Collections.Generic;
using Evtero.Actions;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Game339;

#endregion

namespace BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents
{
	public class SkipAnimationComponent : SlotComponentBase
	{
		public static readonly string SKIP_SEQUENCE = "skip";

		private readonly RiverBoatScatterBottomPanelComponent _bottomPanelComponent;

		protected List<SourceSequenceAction> _skippableActions;

		public SkipAnimationComponent(RiverBoatScatterBottomPanelComponent bottomPanelComponent)
		{
			_bottomPanelComponent = bottomPanelComponent;
			_skippableActions = new List<SourceSequenceAction>();
		}

		private void SkipTriggered()
		{
			Parent.DispatchDivingEvent(new SkipAnimationEvent());
		}

		protected override void OnStart()
		{
			_bottomPanelComponent.SkipButtonPresenter.SkipTriggered += SkipTriggered;
		}

		protected override void OnStop()
		{
			_bottomPanelComponent.SkipButtonPresenter.SkipTriggered -= SkipTriggered;
		}

		protected override bool HandleEvent(IEvent e)
		{
			var skipEvent = e as SkipAnimationEvent;
			if (skipEvent != null)
			{
				SkipActions();
			}
			// Returns true only for a SkipAnimationEvent, which marks it as handled.
			return skipEvent != null;
		}

		public void AddActionToSkip(SourceSequenceAction action)
		{
			// Null actions, and null or empty lists in the overload below, are ignored.
			if (action != null)
			{
				_skippableActions.Add(action);
			}
		}

		public void AddActionToSkip(List<SourceSequenceAction> listOfActions)
		{
			if (listOfActions != null && listOfActions.Count > 0)
			{
				_skippableActions.AddRange(listOfActions);
			}
		}

		public void ClearActions()
		{
			_skippableActions.Clear();
		}

		public void SkipActions()
		{
			if (_skippableActions.Count > 0)
			{
				foreach (SourceSequenceAction action in _skippableActions)
				{
					if (!action.IsDone)
					{
						// Actions whose source is not a SwitchableActionSource keep running.
						// SwitchTo throws when the source has no "skip" item or is already on it.
						var source = action.GetActionSource() as SwitchableActionSource;
						if (source != null)
						{
							source.SwitchTo(SKIP_SEQUENCE);
						}
					}
				}
			}
			// The list is cleared even when nothing was switched, so each registration covers a
			// single skip.
			ClearActions();
		}
	}

	internal class SkipAnimationEvent : IEvent
	{
		public static readonly SkipAnimationEvent Default = new SkipAnimationEvent();
	}
}
