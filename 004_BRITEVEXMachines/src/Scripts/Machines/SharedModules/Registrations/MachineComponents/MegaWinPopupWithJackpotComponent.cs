/*
 * A mega win popup that also records jackpot prizes and can hold a spin result back. HandleEvent
 * saves the rounded previous and current accumulative prize for each configured jackpot id into
 * the DataBuilder. Outside free spins, it then returns a delay that grows with the number of icons
 * whose IconId is 1. A RunMegaWin bus message shows the popup through the base handler. InitData
 * must run before HandleEvent so that _jackpotIds is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.AutofacExtensions.Factories;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Core.Utils;

using Math = System.Math;
using String = System.String;

namespace BRITEVEX.Machines
{
    public class MegaWinPopupWithJackpotComponent : MegaWinPopupComponent
    {
        private readonly IDisposable _subscriber;
        private readonly DataBuilder _builder;
        private readonly IJackpot _jackpot;
        private int[] _jackpotIds;
        private int _delayTime;
        
        public MegaWinPopupWithJackpotComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory, InvisibleOverlayFactory loadingOverlayFactory, IEventBusService eventBusSubscriber, DataBuilder builder, IJackpot jackpot)
            : base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
            // The subscription lives until OnDispose, after the base cleanup.
            _subscriber = eventBusSubscriber.SubscribeSimple("BRITEVEX.Machines:SlotActivities", "MachinesEventBusConstants.RunMegaWin", ShowWinPopup);

            _builder = builder;
            _jackpot = jackpot;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _subscriber.DisposeIfNotNull();
        }

        /// <summary>
        /// Calls the base handler directly with the stored current and previous responses, so this
        /// path skips the jackpot saving and delay in the override.
        /// </summary>
        private void ShowWinPopup()
        {
            base.HandleEvent(GameEnvironment.ResponseHolder.CurrentResponse, GameEnvironment.ResponseHolder.PreviousResponse);
        }

        public override Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            foreach (var jackpotId in _jackpotIds)
            {
                _builder.Save(String.Format("previousAccumulativeJackpotPrize{0}", jackpotId), Math.Round(_jackpot.GetPreviousAccumulativeJackpotPrize(jackpotId).Coins));
                _builder.Save(String.Format("сurrentAccumulativeJackpotPrize{0}", jackpotId), Math.Round(_jackpot.GetCurrentAccumulativeJackpotPrize(jackpotId).Coins));
            }

            // A _delayTime of 0, from InitData or left unset, turns the delay off.
            if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsFreespinRespin || _delayTime == 0) return TaskUtils.CompletedTask;

            if (current.WinType == WinType.None) return TaskUtils.CompletedTask;

            var megaWinCount = 0;
            foreach (var icon in current.Icons)
            {
                var iconId = icon.IconId;
                if (iconId == 1) 
                    megaWinCount++;
            }

            // For example, 3 such icons with delayTime 500 give a delay of 1500.
            if (megaWinCount > 0) 
                return Task.Delay(megaWinCount * _delayTime);

            return TaskUtils.CompletedTask;
        }

        protected override bool CanShare(SpinResponseEx response)
        {
            return false;
        }

        /// <summary>
        /// Reads the jackpot ids and the per-icon delay from the data map.
        /// </summary>
        public void InitData(Dictionary<String, Object> data)
        {
            _jackpotIds = data["JackpotIds"].GetIntArr();
            _delayTime = data["delayTime"].Int();
        }
    }
}
