/*
 * Handles slot share events by filling game and user details into the sharing object and running a
 * share command through the generic command proxy. HandleEvent consumes each SlotShareEvent and
 * starts Share without awaiting it. Share completes the event's ShareTask with the cast command
 * result or with any thrown exception. Callers therefore wait on ShareTask, not on the handler.
 */
using System;
using Core.Controllers.Infra.Events;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Games.API.Games;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class SharingComponent : BRITEVEX.Machines.Slots.Components.SlotComponentBase
    {
        private readonly GenericCommandProxy _commandProxy;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly IGamesProvider _gamesProvider;

        public SharingComponent(GenericCommandProxy commandProxy, ISocialNetworkProfileProvider socialNetworkProfileProvider, IGamesProvider gamesProvider)
        {
            _commandProxy = commandProxy;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _gamesProvider = gamesProvider;
        }

        protected override bool HandleEvent(IEvent e)
        {
            var sharingEvent = e as SlotShareEvent;
            if (sharingEvent != null)
            {
                Share(sharingEvent);

                // Returning true marks the event as consumed before sharing has finished; every
                // other event goes to the base handler.
                return true;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Each capability interface is checked separately, so an object implementing several of
        /// them gets every matching field set. The game is looked up by GameId once for each
        /// game-related interface.
        /// </summary>
        private void FulfillSharingWithData(ISharing sharing)
        {
            if (sharing is ISharingWithGameName)
            {
                var game = _gamesProvider.GamesRepository.GetById(GameId);
                ((ISharingWithGameName)sharing).GameName = game.Name;
            }
            if (sharing is ISharingWithGameId)
            {
                var game = _gamesProvider.GamesRepository.GetById(GameId);
                ((ISharingWithGameId)sharing).GameId = game.GameId;
            }
            if (sharing is ISharingWithUserName)
            {
                var userName = _socialNetworkProfileProvider.FirstName;
                ((ISharingWithUserName)sharing).UserName = userName;
            }
        }

        private async void Share(SlotShareEvent sharingEvent)
        {
            try
            {
                var sharing = sharingEvent.Sharing;
                FulfillSharingWithData(sharing);
                // Gift-coupon sharing uses the ShareGiftCoupon command and everything else uses
                // Share. Both pass the view context, the stop token and the share-button reminder
                // trigger.
                if (sharing is ISharingWithGiftCoupon)
                {
                    object result = await _commandProxy.Execute("BRITEVEX.Sharing", "ShareGiftCoupon",
                            new ShareGiftCouponParams((ISharingWithGiftCoupon)sharing, ViewContext, StopToken,
                                BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.ShareButtonClicked));
                    sharingEvent.ShareTask.SetResult((ShareResult)result);
                }
                else
                {
                    object result = await _commandProxy.Execute("BRITEVEX.Sharing", "Share",
                            new ShareParams(sharing, ViewContext, StopToken,
                                BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.ShareButtonClicked));
                    sharingEvent.ShareTask.SetResult((ShareResult)result);
                }
            
            }
            catch (Exception ex)
            {
                sharingEvent.ShareTask.SetException(ex);
            }
        }
    }
}
