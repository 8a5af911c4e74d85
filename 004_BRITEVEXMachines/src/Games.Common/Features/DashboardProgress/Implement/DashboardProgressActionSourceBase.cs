/*
 * Base action source for the dashboard progress panel that maps animation ids to factories
 * building interval actions from a FeatureContext and a DTO. The constructor registers "Show Set"
 * and "Hide Set" before any subclass constructor body runs, so subclasses can only add new ids.
 * Showing disables the bottom panel, attaches the feature resource to the top-most holder, lets
 * the subclass prepare the view from the DTO, then waits for the "show" state. Hiding mirrors this
 * in reverse order. Both sequences read the context resources "FeatureResource" and
 * "FeatureTopMost", so the context must supply those keys.
 */
using System;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.SlotEventDispatcher;
using System.Linq;
using System.Collections.Generic;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress.Implement
{
	public abstract class DashboardProgressActionSourceBase<TDto> : IActionSource<TDto> where TDto : class
	{
		/// <summary>
		/// Animation id to factory; each id is built fresh on every request, so no action instance
		/// is reused between plays.
		/// </summary>
		private readonly Dictionary<string, Func<FeatureContext, TDto, AbstractIntervalAction>> _animSets = new Dictionary<string, Func<FeatureContext, TDto, AbstractIntervalAction>>();

		protected DashboardProgressActionSourceBase()
		{
			InitAnimationSets();
		}

		public AbstractIntervalAction GetAnimationById(string animationId, FeatureContext featureContext, TDto dto)
		{
			// Uses the dictionary indexer directly, so an unregistered id throws
			// KeyNotFoundException instead of returning null.
			var formation = _animSets[animationId](featureContext, dto);
			return formation;
		}

		public void Initialize(FeatureContext featureContext)
		{
		}

		/// <summary>
		/// First registration wins: a duplicate id returns false and keeps the earlier factory, so
		/// a subclass cannot replace "Show Set" or "Hide Set" through this method.
		/// </summary>
		protected bool CreateAnimationWithIdFunc(string animationId, Func<FeatureContext, TDto, AbstractIntervalAction> actionSource)
		{
			if (_animSets.ContainsKey(animationId))
				return false;
			_animSets[animationId] = actionSource;
			return true;
		}

		private void InitAnimationSets()
		{
			CreateAnimationWithIdFunc("Show Set", ShowFunc);
			CreateAnimationWithIdFunc("Hide Set", HideFunc);
		}

		private AbstractIntervalAction ShowFunc(FeatureContext context, TDto dto)
		{
			var resNode = context.Resources["FeatureResource"];
			var holder = context.Resources["FeatureTopMost"].FindByType<ContainerNode>().FirstOrDefault();
			var control = resNode.FindByControl();

			// Order matters: the resource must be in the holder and prepared before its control is
			// asked to reach "show", and the bottom panel is disabled first so no input reaches it
			// during the animation.
			return new SeriesAction(new DispatchEventAction(context.Dispatcher, new SimpleEventWithId("DisableBottomPanelEvent"), true),
									new AddChildToHolderAction(holder, resNode),
									PrepareView(resNode, dto),
									new WaitStateAction("show", () => control.StateMachine));
		}

		/// <summary>
		/// Called while the show sequence is built, before any action runs, so the returned action
		/// runs after the resource is attached and before the "show" wait.
		/// </summary>
		protected abstract AbstractIntervalAction PrepareView(AbstractNode instance, TDto dto);

		private AbstractIntervalAction HideFunc(FeatureContext context, TDto dto)
		{
			var resNode = context.Resources["FeatureResource"];

			ControlNode control = resNode.FindByControl();
			// The node is detached only after "hide" is reached, and the bottom panel is
			// re-enabled last, after the panel is gone.
			return new SeriesAction(new WaitStateAction("hide", () => control.StateMachine),
									new RemoveChildFromHolderAction(resNode),
									new DispatchEventAction(context.Dispatcher, new SimpleEventWithId("EnableBottomPanelEvent"), true));
		}
	}
}
