/*
 * Runs a multi-engine slot reel component that swaps the active reel engine when a respin starts
 * or stops. The base class builds engines whose index is a default mode id, and every other index
 * gets an icon reel engine that is registered with the cash render object component.
 * Initialization fills in a default mode selector before calling the base, so engine creation can
 * read it. The start response then decides which engine is shown first. Between start and stop the
 * component follows the slot state's general respin events, and each switch moves the scene state
 * machine and raises events on the slot dispatcher.
 */
using System;
using Core.Controllers.Infra.Events;
using ReelsEngine;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.IconReel;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling;
using ICommand = BRITEVEX.Machines.Slots.Games.Common.Commands.Base.ICommand;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes
{
    public class CashSlotReelEngineComponent : DefaultMultiEngineReelEngineComponent
    {
        /// <summary>
        /// Public so a game can supply its own selector before initialization; when it is left
        /// null, OnInitialize builds one from the CashSlotConstants maps.
        /// </summary>
        public ICashReelsModeIdSelector CashReelsModeIdSelector;
        
        private readonly CashSlotMultiEngineIconRenderObjectComponent _iconRenderObjectComponent;

        public CashSlotReelEngineComponent(Game game, MultiEngineReelConfigComponent configComponent,
                                           IMultiEngineIconEnumerator iconEnumeratorComponent,
                                           MultiEngineIconRenderObjectComponent iconRenderObjectComponent,
                                           MultiEngineAnimIconRenderObjectComponent animIconRenderObjectComponent,
                                           IconModelComponent iconModelComponent) :
                                                    base(game, configComponent, iconEnumeratorComponent,
                                                         iconRenderObjectComponent, animIconRenderObjectComponent,
                                                         iconModelComponent)
        {
            // The cast throws InvalidCastException unless the caller passes the cash slot subtype,
            // which CreateReelEngine needs for registering icon reel engines.
            _iconRenderObjectComponent = (CashSlotMultiEngineIconRenderObjectComponent) iconRenderObjectComponent;
        }

        protected override void OnInitialize()
        {
            // Filled before base.OnInitialize runs, so any engine creation from then on can read
            // the selector.
            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds, CashSlotConstants.IndependentReelsModeIds);
            }

            base.OnInitialize();
            // Picks the first engine from the start response: a response detected as being in a
            // respin feature puts up the independent engine, otherwise the default one.
            if (new FeatureRespinDetectorCommand(StartGameResponse).GetCommandResult<bool>())
            {
                OnRespinBegin(StartGameResponse);
            }
            else
            {
                OnRespinEnd(StartGameResponse);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Both handlers receive the spin response; they are unsubscribed in OnStop before the
            // base stops.
            GameEnvironment.SlotState.StartGeneralRespin += OnRespinBegin;
            GameEnvironment.SlotState.StopGeneralRespin += OnRespinEnd;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralRespin -= OnRespinBegin;
            GameEnvironment.SlotState.StopGeneralRespin -= OnRespinEnd;
            base.OnStop();
        }

        protected override ReelEngine CreateReelEngine(int index)
        {
            // ContainsValue checks the mode ids, not the "regular"/"freespins" keys, so an index
            // listed as any default mode keeps the base engine.
            if (CashReelsModeIdSelector.DefaultReelsModeIds.ContainsValue(index))
            {
                return base.CreateReelEngine(index);
            }

            var engine = new IconReelEngine(Game,
                                            IconRenderObjectComponent.IconRenderObjects[index],
                                            AnimIconRenderObjectComponent.AnimIconRenderObjects[index],
                                            GetIconModel(index), ConfigComponent.ReelConfigs[index],
                                            IconEnumeratorComponent.IconEnumerators[index]);
            // Registration lets the cash render object component find this icon engine by its
            // index.
            _iconRenderObjectComponent.AddReelEngine(index, engine);
            return engine;
        }

        private void OnRespinBegin(SpinResponseEx response)
        {
            // The mode id comes from CurrentResponse, while the total-win check below reads the
            // passed response.
            int independentReelsModeId = CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse);
            SwitchEngines(independentReelsModeId);
            // ChangeEngineRespinFeature carries the new engine id and is dispatched together with
            // RespinBegin.
            new DispatchMultipleEventCommand(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("ChangeEngineRespinFeature", independentReelsModeId), new SimpleEventWithId("RespinBegin")).Execute();
            // The total win is refreshed only when the next spin is not a free spin.
            if (!response.Spin.NextSpinWillBeFreeSpin)
            {
                new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("RespinUpdateTotalWin")).Execute();
            }
        }

        protected virtual void OnRespinEnd(SpinResponseEx response)
        {
            // Switches back to the default engine for regular or free-spin play, again chosen from
            // CurrentResponse.
            int defaultReelsModeId = CashReelsModeIdSelector.GetDefaultReelsModeId(CurrentResponse);
            SwitchEngines(defaultReelsModeId);
            new DispatchMultipleEventCommand(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("ChangeEngineRespinFeature", defaultReelsModeId), new SimpleEventWithId("RespinEnd")).Execute();
        }

        protected virtual void SwitchEngines(int id)
        {
            // For example, id 3 gives the state name "slot3".
            string engineStateName = $"slot{id}";
            var containerScene = GameEnvironment.RootScene.FindByControl();

            // Throws if the control scene has no state machine or no state of that name, before
            // any engine is changed.
            if (containerScene.StateMachine == null ||
                containerScene.StateMachine.FindStateById(engineStateName) == null)
            {
                throw new ArgumentNullException($"Don`t ffound SceneObject with StateMachine in {engineStateName}");
            }

            // The command gets the full engine list along with the id, the container scene and the
            // state name.
            ICommand changeReelEngineCommand = new ChangeActiveEngineCommand(ReelEngines, id, containerScene, engineStateName);
            changeReelEngineCommand.Execute();
        }
    }
}
