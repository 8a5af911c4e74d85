/*
 * Maps a transaction source type to the one recorded when a purchase fails for lack of the second
 * currency. A single static switch does the work. Most listed sources get their ROOG-prefixed
 * counterpart and a few come back unchanged. Every value without a case falls to the
 * NotEnoughSecondCurrency default.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.SecondCurrency.API.Converter
{
    public static class TransactionSourceTypeConverter
    {
        /// <summary>
        /// This is a pure lookup with no state, so the result depends only on the argument. A new
        /// source that needs its own run-out type must get a case here; otherwise it is reported as
        /// NotEnoughSecondCurrency.
        /// </summary>
        public static TransactionSourceType ConvertToRunOutOfSecondCurrencyTransactionSourceType(
            TransactionSourceType originalSourceType)
        {
            switch (originalSourceType)
            {
                case TransactionSourceType.FarmDog:
                    return TransactionSourceType.ROOGFarmDog;
                case TransactionSourceType.FarmDogProgress:
                    return TransactionSourceType.ROOGFarmDogProgress;
                case TransactionSourceType.ChallengesExtraSpins:
                    return TransactionSourceType.ROOGChallengesExtraSpins;
                case TransactionSourceType.GemsMissionsPowerUp:
                    return TransactionSourceType.ROOGGemsMissionsPowerUp;
                case TransactionSourceType.HeroesCooldown:
                    return TransactionSourceType.ROOGHeroesCooldown;
                case TransactionSourceType.SaveTimeMachine:
                    return TransactionSourceType.ROOGSaveTimeMachine;
                case TransactionSourceType.Civil3Guard:
                    return TransactionSourceType.ROOGCivil3Guard;
                case TransactionSourceType.Civil3GuardProgress:
                    return TransactionSourceType.ROOGCivil3GuardProgress;
                case TransactionSourceType.SnakeShield:
                    return TransactionSourceType.ROOGSnakeShield;
                case TransactionSourceType.The69FunGameManiaForGems:
                    return TransactionSourceType.ROOGThe69FunGameManiaForGems;
                case TransactionSourceType.The69FunBlondsForGems:
                    return TransactionSourceType.ROOGThe69FunBlondsForGems;
                // The two store box purchase sources map to themselves, so the run-out transaction
                // keeps the original source type.
                case TransactionSourceType.PetStoreBoxPurchase:
                    return TransactionSourceType.PetStoreBoxPurchase;
                case TransactionSourceType.PuzzleStoreBoxPurchase:
                    return TransactionSourceType.PuzzleStoreBoxPurchase;
                // AdditionalGiftCards maps to ROOGGiftCards, which has no Additional part in its
                // name.
                case TransactionSourceType.AdditionalGiftCards:
                    return TransactionSourceType.ROOGGiftCards;
                case TransactionSourceType.HiddenObjectExtraTime:
                    return TransactionSourceType.ROOGHiddenObjectExtraTime;
                case TransactionSourceType.ShinySlotoCityGameExtraPicks:
                    return TransactionSourceType.ROOGShinySlotoCityGameExtraPicks;
                case TransactionSourceType.ClansMascot:
                    return TransactionSourceType.ROOGClansMascot;
                case TransactionSourceType.ShinyTVGameExtraPicks:
                    return TransactionSourceType.ROOGShinyTVGameExtraPicks;
                case TransactionSourceType.StoriesChoice:
                    return TransactionSourceType.ROOGStoriesChoice;
                case TransactionSourceType.AuctionBoostItems:
                    return TransactionSourceType.ROOGAuctionBoostItems;
                // This source and its ROOG form both map to themselves, so a value already in ROOG
                // form passes through unchanged instead of reaching the default.
                // ROOGBoosterBonusEpisodes2 below behaves the same way.
                case TransactionSourceType.ShinyCelebrationsGameExtraPicks:
                    return TransactionSourceType.ShinyCelebrationsGameExtraPicks;
                case TransactionSourceType.ROOGShinyCelebrationsGameExtraPicks:
                    return TransactionSourceType.ROOGShinyCelebrationsGameExtraPicks;
                case TransactionSourceType.AstrologyOneWeekFireEvent:
                    return TransactionSourceType.ROOGAstrologyOneWeekFireEvent;
                case TransactionSourceType.AstrologyOneWeekGameMania:
                    return TransactionSourceType.ROOGAstrologyOneWeekGameMania;
                case TransactionSourceType.SagaProgressionBooster:
                    return TransactionSourceType.ROOGSagaProgressionBooster;
                case TransactionSourceType.SagaExtraSpinsBooster:
                    return TransactionSourceType.ROOGSagaExtraSpinsBooster;
                case TransactionSourceType.ROOGBoosterBonusEpisodes2:
                    return TransactionSourceType.ROOGBoosterBonusEpisodes2;
                // The Loose suffix of the input name is not carried into the ROOG target.
                case TransactionSourceType.ExternalGamesSlotoshowMinigameLoose:
                    return TransactionSourceType.ROOGExternalGamesSlotoshowMinigame;
                case TransactionSourceType.SweetToothFactoryPowerUp:
                    return TransactionSourceType.ROOGSweetToothFactoryPowerUp;
                case TransactionSourceType.PersonalOfferFacelift:
                    return TransactionSourceType.ROOGPersonalOfferFacelift;
                // The three casino guard spin booster sources also come back unchanged.
                case TransactionSourceType.CasinoGuardSpinBoosterArena:
                    return TransactionSourceType.CasinoGuardSpinBoosterArena;
                case TransactionSourceType.CasinoGuardSpinBoosterRaid:
                    return TransactionSourceType.CasinoGuardSpinBoosterRaid;
                case TransactionSourceType.CasinoGuardSpinBoosterRaidAlert:
                    return TransactionSourceType.CasinoGuardSpinBoosterRaidAlert;
                // Example: any source not listed above, such as NotEnoughSecondCurrency itself,
                // returns NotEnoughSecondCurrency.
                default:
                    return TransactionSourceType.NotEnoughSecondCurrency;
            }
        }
    }
}
