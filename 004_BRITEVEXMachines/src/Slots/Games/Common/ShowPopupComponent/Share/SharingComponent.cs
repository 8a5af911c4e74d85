/*
 * Turns share events raised inside the slot into gift sharing events. OnInitialize caches the game
 * model for the component's game id. HandleEvent catches each ShareEvent and maps its DTO to a
 * jackpot or bonus-game sharing record, using the cached game name and id. It then dispatches that
 * record as a bubbling GiftSharingEvent. Initialization must happen before any ShareEvent arrives,
 * because the mapping reads the cached model.
 */
using System;
using Core.Controllers.Infra.Events;
using BRITEVEX.Gifts.API.Sharing;
using BRITEVEX.Gifts.API.Sharing.Features;
using SharingBase = BRITEVEX.Shared.Gifts.Model.Sharings.SharingBase;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Share
{
    public class SharingComponent : SlotComponentBase
    {
        private readonly IGamesProvider _gamesProvider;
        private GameModel _gameInfo;

        public SharingComponent(IGamesProvider gamesProvider)
        {
            _gamesProvider = gamesProvider;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _gameInfo = _gamesProvider.GamesRepository.GetById(GameId);
        }

        protected override bool HandleEvent(IEvent e)
        {
            var shareEvent = e as ShareEvent;
            if (shareEvent != null)
            {
                var sharingBase = CreateSharingBase(shareEvent.ShareDtoObject);
                if (sharingBase != null)
                {
                    DispatchBubblingEvent(new GiftSharingEvent(sharingBase));
                }
                // Returns false for every ShareEvent, whether or not a sharing was dispatched, and
                // never passes it on to the base handler.
                return false;
            }
            return base.HandleEvent(e);
        }

        /// <summary>
        /// Yields null for a null DTO or one of any other type, so the caller dispatches nothing.
        /// </summary>
        private SharingBase CreateSharingBase(IShareDto shareDtoObject)
        {
            SharingBase sharingResult = null;

            var jackpotDto = shareDtoObject as JackpotSharingDto;
            if (jackpotDto != null)
            {
                sharingResult = new MachineJackpotSharing(_gameInfo.Name, jackpotDto.WinAmount, String.Format(jackpotDto.JackpotTemplate, _gameInfo.GameId));
            }

            var bonusGameDto = shareDtoObject as BonusGameSharingDto;
            if (bonusGameDto != null)
            {
                sharingResult = new BonusGameSharing(_gameInfo.Name, bonusGameDto.WinValue, _gameInfo.GameId, bonusGameDto.EvidenceToken);
            }
            return sharingResult;
        }
    }
}
