/*
 * Converts a server response into a bonus DTO. The phase is chosen from the start and click states
 * that a bonus-state analyzer reads from the response. Subclasses build the DTO for each phase,
 * and the chosen BonusGameState flags are passed to them.
 */
using System;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.Bonus;
using SM.MinigameCore.Dto;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public abstract class BonusDataBuilderBase : ServerConverter<BonusDtoBase>
    {
        /// <summary>
        /// Item info stored by SetBonusItemInfos for subclasses to use when they build DTOs.
        /// </summary>
        protected BonusItemsInfo StartBonusItemInfo;

        protected abstract BonusDtoBase CreateStartDto(CommonResponse response,
            BonusGameState miniGameState);

        protected abstract BonusDtoBase CreateRestoreDto(CommonResponse response,
            BonusGameState miniGameState);

        protected abstract BonusDtoBase CreateClickDto(CommonResponse response,
            BonusGameState miniGameState);

        protected abstract BonusDtoBase CreateFinishDto(CommonResponse response,
            BonusGameState miniGameState);

        public void SetBonusItemInfos(BonusItemsInfo bonusItemInfo)
        {
            StartBonusItemInfo = bonusItemInfo;
        }

        /// <summary>
        /// Casts the shared API response to the GameNRE CommonResponse and forwards it, so the
        /// runtime object must be of that type.
        /// </summary>
        public override BonusDtoBase Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response) { return Convert((CommonResponse)response); }

        public BonusDtoBase Convert(CommonResponse response)
        {
            MiniGameStartState startState = GetAnalyzer().GetStartState(response);
            MiniGameClickState clickState = GetAnalyzer().GetClickState(response);

            BonusDtoBase dto = null;

            // Order decides priority: a Start state wins over any click flags, then Restore, then
            // Finished before Continue. For example, a click state holding both Finished and
            // Continue yields the finish DTO with Click | Finish.
            if (MiniGameStartState.Start == startState)
                dto = CreateStartDto(response,BonusGameState.Start);
            else if (MiniGameStartState.Restore == startState)
                dto = CreateRestoreDto(response,BonusGameState.Restore);
            else if (clickState.HasFlag(MiniGameClickState.Finished))
                dto = CreateFinishDto(response, BonusGameState.Click | BonusGameState.Finish);
            else if ((clickState.HasFlag(MiniGameClickState.Continue)))
                dto = CreateClickDto(response, BonusGameState.Click);

            // Null when no branch matches, for example when the start state is neither Start nor
            // Restore and neither click flag is set.
            return dto;
        }

        /// <summary>
        /// Virtual so a game can supply its own analyzer. A new provider is built on every call, so
        /// Convert creates two.
        /// </summary>
        protected virtual MiniGameDefaultBonusStateProvider GetAnalyzer()
        {
            return new MiniGameDefaultBonusStateProvider(new MiniGameStartStatePredicate(),
                new MiniGameRestoreStatePredicate());
        }
    }
}
