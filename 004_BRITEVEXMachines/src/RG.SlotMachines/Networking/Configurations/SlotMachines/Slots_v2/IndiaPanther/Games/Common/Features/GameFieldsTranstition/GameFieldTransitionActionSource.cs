/*
 * Builds the animations for switching game fields between spins. OnInitialize must run first,
 * since it finds the feature holder, reels and rules text nodes and keeps the event dispatcher
 * that the sets use. "Prepare animation" disables the bottom panel. "Anim Set" plays the
 * transition popup in TransitionChannel, whose end re-enables the panel; it then sets the rules
 * text and, after a delay, switches the reels state and dispatches the configured multi-engine
 * event. "WaitForChannelStop" waits on that channel, and "Start Set" only sets the rules text.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition
{
	public class GameFieldTransitionActionSource : FeatureActionSourceBase
	{
		public GameFieldTransitionActionSource(GameFieldTransitionInitialConfig initialConfig)
		{
			this.InitialConfig = initialConfig;
		}

		protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
		{
			return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
			{
				{
					"Start Set",
					this.StartFunc
				},
				{
					"Anim Set",
					this.AnimFunc
				},
				{
					"Prepare animation",
					this.PrepareFunc
				},
				{
					"WaitForChannelStop",
					this.WaitForChannelStopFunc
				}
			};
		}

		protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
		{
			ContainerNode rootScene = featureInitializeContext.RootScene;
			this._featureHolder = rootScene.BfSearch<ContainerNode>(this.InitialConfig.FeaturesHolderId);
			this._reels = rootScene.FindById<ControlNode>(this.InitialConfig.Reels);
			this._txtRules = rootScene.FindById<ControlNode>(this.InitialConfig.TxtRules);
			this._slotEventDispatcher = featureInitializeContext.EventDispatcher;
		}

		private AbstractIntervalAction StartFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			GameFieldTransitionDto modelDto = (GameFieldTransitionDto)featureBuilderViewInfo.CurrentFeatureViewDto;
			return this.CreateTxtRulesActions(modelDto);
		}

		private AbstractIntervalAction WaitForChannelStopFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			return new WaitForChannelStopAction("TransitionChannel", actionFeatureContext.AnimationPlayer);
		}

		/// <summary>
		/// The popup comes from a resource reference. It is added to the holder, waited on in its
		/// "show" state and removed, and only then is its resource disposed. Finally the bottom
		/// panel is enabled again, pairing with PrepareFunc.
		/// </summary>
		private AbstractIntervalAction GetShowTransitionPopup(GameFieldTransitionDto modelDto, IFeatureBuilderViewInfo featureBuilderViewInfo)
		{
			ResourceReference resourceReferenceByPath = featureBuilderViewInfo.GetResourceReferenceByPath(this.InitialConfig.TransitionWindowResourcePath);
			ControlNode transitionObject = resourceReferenceByPath.ControlInstance;
			return new SeriesAction(new AbstractIntervalAction[]
			{
				new AddChildToHolderAction(this._featureHolder, transitionObject, true),
				new WaitStateAction("show", new StateMachineSource(() => transitionObject.StateMachine)),
				new RemoveChildFromHolderAction(transitionObject, true),
				new DisposeResourceAction(resourceReferenceByPath),
				new DispatchEventAction(this._slotEventDispatcher, new SimpleEventWithId("EnableBottomPanelEvent"), true)
			});
		}

		private AbstractIntervalAction PrepareFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			return new DispatchEventAction(this._slotEventDispatcher, new SimpleEventWithId("DisableBottomPanelEvent"), true);
		}

		private AbstractIntervalAction AnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
		{
			GameFieldTransitionDto modelDto = (GameFieldTransitionDto)featureBuilderViewInfo.CurrentFeatureViewDto;
			IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();
			actionBuilder.Add(new PlayInChannelAction("TransitionChannel", this.GetShowTransitionPopup(modelDto, featureBuilderViewInfo), actionFeatureContext.AnimationPlayer, true));
			actionBuilder.Add(this.CreateTxtRulesActions(modelDto));
			// These steps form their own series, so the reel state change waits for
			// DelayBeforeReelStart and the multi-engine event follows the state change.
			actionBuilder.Add(new SeriesAction(new AbstractIntervalAction[]
			{
				new DelayAction(this.InitialConfig.DelayBeforeReelStart),
				new ChangeStateAction(this.GetReelsState(modelDto.GameFields), () => this._reels.StateMachine, true),
				new DispatchEventAction(this._slotEventDispatcher, new SimpleEventWithId(this.InitialConfig.ProcessMultiEngine), true)
			}));
			return actionBuilder.Build();
		}

		/// <summary>
		/// Appends each field number after an underscore and formats the pattern with the result.
		/// Fields 1 and 3 give "_1_3", so a pattern "Fields{0}" becomes "Fields_1_3"; no fields
		/// give the pattern with an empty suffix. The method is virtual so subclasses can name
		/// states differently.
		/// </summary>
		protected virtual string GetReelsState(int[] gameFields)
		{
			string suffix = string.Empty;
			foreach (int gameField in gameFields)
			{
				suffix = suffix + "_" + gameField;
			}
			return string.Format(this.InitialConfig.GameFieldPattern, suffix);
		}

		private AbstractIntervalAction CreateTxtRulesActions(GameFieldTransitionDto modelDto)
		{
			// Rules show only when all MaxFieldsNumber fields are active and the progressive did
			// not just finish; e.g. with a maximum of 4, four fields show the rules unless the
			// progressive finished this spin.
			return new ChangeStateAction((modelDto.GameFields.Length == this.InitialConfig.MaxFieldsNumber && !modelDto.ProgressFinished) ? "show" : "hide", () => this._txtRules.StateMachine, true);
		}

		protected readonly GameFieldTransitionInitialConfig InitialConfig;

		/// <summary>
		/// Filled in OnInitialize; the popup is parented here while it plays.
		/// </summary>
		private ContainerNode _featureHolder;

		private global::BRITEVEX.SlotEventDispatcher.ISlotEventDispatcher _slotEventDispatcher;

		private ControlNode _reels;

		private ControlNode _txtRules;
	}
}
