/*
 * Starts the art-engine progress bars listed in ProgressBarsInitData through event bus requests.
 * When AddInitAnimationsEvent arrives, a lazy action on "InitChannel" awaits an
 * AwaitInitializeEngine request for each entry in turn. When the bus reports SlotReady, each entry
 * gets a StartByTrigger request with the "InitView" trigger, again one after another. Each request
 * is added to _subscriptions, so OnDispose disposes it together with the SlotReady subscription.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Request.Publish;
using Evtero.Actions.Interval;
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.SlotEventDispatcher;

#endregion

namespace BRITEVEX.Machines.Slots.Components.ChipsProgressBar
{
    public class ChipsProgressBarComponent : SlotComponentBase
    {
        private readonly IEventBusService _eventBusService;
        private readonly IChannelControllable _animationPlayer;
        private const string ArtEngineTopic = "SM.ArtEnginePlatform";
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        /// <summary>
        /// Starts empty, so if it is never filled, both loops do nothing and the init action
        /// completes at once.
        /// </summary>
        public ArtEngineIdDto[] ProgressBarsInitData = new ArtEngineIdDto[0];

        public ChipsProgressBarComponent(IEventBusService eventBusService, AnimationPlayerComponent animationPlayerComponent)
        {
            _eventBusService = eventBusService;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }
		
        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "AddInitAnimationsEvent"))
            {
                // LazyAction creates the task only when the channel reaches it, so engine
                // initialization starts then and not at event time. The event is still passed to
                // the base handler.
                _animationPlayer.AddInChannel("InitChannel", new LazyAction(() => new WaitTaskAction(InitModule())));
            }
            return base.HandleEvent(e);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _subscriptions.Add(_eventBusService.Subscribe<int>("SM.Machines:SlotActivities", "SlotReady", OnSlotReady));
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            base.OnDispose();
        }

        private async Task InitModule()
        {
            try
            {
                // An exception from any request skips the remaining entries and goes to the catch
                // block.
                foreach (var data in ProgressBarsInitData)
                {
                    var request = _eventBusService.PublishRequest<UnitSerializable>(ArtEngineTopic, "AwaitInitializeEngine", data);
                    _subscriptions.Add(request);
                    await request.Task;
                    // A canceled request does not stop the loop; the next entry is still
                    // initialized.
                    if (request.IsCanceled) await ShowErrorPopup();
                }
            }
            catch (Exception)
            {
                await ShowErrorPopup();
            }
        }
		
        private void OnSlotReady(int gameId)
        {
            InitArt();
        }

        private async Task InitArt()
        {
            foreach (var initModule in ProgressBarsInitData)
            {
                // Copies only the resource path and tag into a new identifier and pairs it with
                // the "InitView" trigger.
                var triggerData = new TriggerDto
                {
                    Identifier = new ArtEngineIdDto {ResourcePath = initModule.ResourcePath, ResourceTag = initModule.ResourceTag},
                    Trigger = "InitView"
                };

                var request = _eventBusService.PublishRequest<UnitSerializable>(ArtEngineTopic, "StartByTrigger", triggerData);
                _subscriptions.Add(request);
                await request.Task;
                // As in InitModule, a canceled request does not stop the remaining triggers.
                if (request.IsCanceled) await ShowErrorPopup();
            }
        }
		
        private async Task ShowErrorPopup()
        {
            await Task.Delay(100);
        }
    }
}
