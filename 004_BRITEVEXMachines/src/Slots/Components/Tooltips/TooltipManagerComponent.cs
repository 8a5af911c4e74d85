/*
 * Collects tooltips and trigger mappings, then builds a TooltipManager and touch solver over them
 * when the slot component initializes. Tooltips come from AddTooltips or InitData. Both must run
 * before OnInitialize, because initialization and the touch regions are set up only for tooltips
 * present at that point. HandleEvent maps each TooltipTriggerEvent id to tooltip ids to show and
 * then to hide.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using Newtonsoft.Json;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Resource;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;

namespace BRITEVEX.Machines.Slots.Components.Tooltips
{
    public class TooltipManagerComponent : SlotComponentBase, IFeatureCore
    {
        private readonly AnimationPlayerComponent _animationPlayerComponent;
        private ITooltipManager _tooltipManager;
        /// <summary>
        /// The manager receives this same list, while the touch solver gets a snapshot taken in
        /// OnInitialize.
        /// </summary>
        private readonly List<ITooltip> _tooltips;

        public TooltipManagerComponent(AnimationPlayerComponent animationPlayerComponent)
        {
            TriggersConfiguration = new TooltipTriggersConfiguration();
            _animationPlayerComponent = animationPlayerComponent;
            _tooltips = new List<ITooltip>();
        }

        public TooltipTriggersConfiguration TriggersConfiguration { get; }

        public void AddTooltips(params ITooltip[] tooltips)
        {
            _tooltips.AddRange(tooltips);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            var tooltips = _tooltips.ToArray();
            var touchInfos = GetTouchInfos(tooltips);
            var tooltipTouchSolver = new TooltipTouchSolver(touchInfos);
            _tooltipManager = new TooltipManager(tooltipTouchSolver, _tooltips);
            var tooltipInitializeContext = CreateTooltipInitializeContext();
            _tooltipManager.Initialize(tooltipInitializeContext);
        }

        protected override void OnDispose()
        {
            _tooltipManager.Dispose();
            base.OnDispose();
        }

        /// <summary>
        /// Show triggers run before hide triggers for the same event id. The method always returns
        /// false.
        /// </summary>
        protected override bool HandleEvent(IEvent @event)
        {
            if (@event is TooltipTriggerEvent tooltipTriggerEvent)
            {
                if (TriggersConfiguration.ShowTriggers.ContainsKey(tooltipTriggerEvent.EventId))
                {
                    foreach (var id in TriggersConfiguration.ShowTriggers[tooltipTriggerEvent.EventId])
                    {
                        _tooltipManager.Show(id, tooltipTriggerEvent.Payload);
                    }
                }

                if (TriggersConfiguration.HideTriggers.ContainsKey(tooltipTriggerEvent.EventId))
                {
                    foreach (var id in TriggersConfiguration.HideTriggers[tooltipTriggerEvent.EventId])
                    {
                        _tooltipManager.Hide(id);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only tooltips that close when they are touched get a touch entry; Anywhere tooltips are
        /// closed through the solver's AnywhereClicked event instead.
        /// </summary>
        private static IEnumerable<TooltipTouchInfo> GetTouchInfos(ITooltip[] tooltips)
        {
            var touchInfos = new List<TooltipTouchInfo>();
            foreach (var tooltip in tooltips)
            {
                if (tooltip.Configuration.CloseBehaviourType == TooltipCloseBehaviourType.OnTooltip)
                {
                    touchInfos.Add(new TooltipTouchInfo(tooltip.Id, tooltip));
                }
            }

            return touchInfos;
        }

        private TooltipInitializeContext CreateTooltipInitializeContext()
        {
            return new TooltipInitializeContext(_animationPlayerComponent.AnimationPlayer, Canvas);
        }
        
        /// <summary>
        /// Builds two tooltips from a data dictionary and does nothing if the dictionary is null or
        /// lacks "Tooltip1".
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            if (data == null || !data.ContainsKey("Tooltip1"))
            {
                return;
            }

            // Each entry's value is turned into a string with ToString and parsed as a JSON object
            // of named fields.
            var tooltipData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data["Tooltip1"].ToString());

            var tooltipId = Convert.ToString(tooltipData["TooltipSlotoBattlesId"]);
            var tooltipText = Convert.ToString(tooltipData["SlotoBattlesTooltipId"]);
            // Convert.ToUInt32 throws OverflowException for negative values. The close behaviour
            // is stored as an integer and cast to the enum.
            var timeout = Convert.ToUInt32(tooltipData["timeOut"]);
            var closeBehaviourType = Convert.ToInt32(tooltipData["Anywhere"]);
            var triggerTooltipEvent = Convert.ToString(tooltipData["TooltipShowSlotoBattles"]);

            AddTooltips(
                new Implementations.Tooltip(tooltipId, new BottomPanelTooltipContent(tooltipText),
                    new TooltipConfiguration(timeout, (TooltipCloseBehaviourType) closeBehaviourType, false))
            );
            // The first tooltip appears when the event named in its data fires and has no hide
            // trigger, so it closes through its timeout or click behaviour.
            TriggersConfiguration.ShowOnTrigger(triggerTooltipEvent, tooltipId);

            var tooltipProgressiveData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data["Tooltip2"].ToString());


            var tooltipProgressiveId = Convert.ToString(tooltipProgressiveData["ProgressiveMeterTooltipId"]);
            var hasIdleState = Convert.ToBoolean(tooltipProgressiveData["hasIdleState"]);
            var defaultState = Convert.ToString(tooltipProgressiveData["DefaultState"]);
            var showState = Convert.ToString(tooltipProgressiveData["ShowState"]);
            var staticState = Convert.ToString(tooltipProgressiveData["StaticState"]);
            var triggerTooltipProgressiveEvent =
                Convert.ToString(tooltipProgressiveData["ShowProgressiveMeterTooltipEventId"]);
            var spinTooltipEvent = Convert.ToString(tooltipProgressiveData["SpinEvent"]);
            timeout = Convert.ToUInt32(tooltipProgressiveData["timeOut"]);
            // The timeout and close behaviour variables from the first tooltip are reused for the
            // second.
            closeBehaviourType = Convert.ToInt32(tooltipProgressiveData["Anywhere"]);

            // staticState is passed as both the static and the idle state, so each idle pass waits
            // in the same state it just switched to; the hide state is fixed as "hide".
            AddTooltips(
                new Implementations.Tooltip(tooltipProgressiveId,
                    new InternalTooltipContent(tooltipProgressiveId),
                    new TooltipConfiguration(timeout, (TooltipCloseBehaviourType) closeBehaviourType, hasIdleState, defaultState, showState, staticState, staticState, "hide"))
            );
            TriggersConfiguration.ShowOnTrigger(triggerTooltipProgressiveEvent, tooltipProgressiveId);
            // The second tooltip is also hidden when the spin event id fires.
            TriggersConfiguration.HideOnTrigger(spinTooltipEvent, tooltipProgressiveId);
        }
    }
}
