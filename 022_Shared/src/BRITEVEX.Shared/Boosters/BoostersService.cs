/*
 * Tracks the player's active boosters and the fallback boosters offered for purchase. Server DTOs
 * and local grants go into the BoostersRepository, and each batch ends with one ItemsChanged.
 * Multiplier getters read the active booster when there is one, otherwise the fallback. Fallbacks
 * are built lazily from no option and are replaced when a payment page is applied. Tooltip flags
 * live only in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.API.Model.Payments;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Payments.Model;
using XLog;

namespace BRITEVEX.Shared.Boosters
{
    public partial class BoostersService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BoostersService");

        /// <summary>
        /// Fallback boosters. Null until first read or until SetPossibleBoosters fills them.
        /// </summary>
        private LevelBlastBooster _possibleLevelBlast;
        private BonanzaBooster _possibleBonanza;

        public BoostersService()
        {
            Boosters = new BoostersRepository();
        }

        public BoostersRepository Boosters { get; private set; }

        public bool IsLevelBlastActive
        {
            get { return IsActive(BoosterTypes.LevelBlast); }
        }

        public bool IsBonanzaActive
        {
            get { return IsActive(BoosterTypes.WhiteWedgeBonanza); }
        }

        public LevelBlastBooster PossibleLevelBlast
        {
            // Until a payment page is applied, this is built from a null option and then cached.
            get { return _possibleLevelBlast ?? (_possibleLevelBlast = BoostersFactory.CreatePossibleLevelBlast(null)); }
        }

        private BonanzaBooster PossibleBonanza
        {
            get { return _possibleBonanza ?? (_possibleBonanza = BoostersFactory.CreatePossibleBonanza(null)); }
        }

        public double LevelBlastMultiplier
        {
            // Uses the active booster's multiplier only while IsActive holds. An expired booster
            // still in the repository falls back to the fallback value.
            get { return IsLevelBlastActive ? Boosters.Get<LevelBlastBooster>().Multiplier : PossibleLevelBlast.Multiplier; }
        }

        public double BonanzaMultiplier
        {
            get { return IsBonanzaActive ? Boosters.Get<BonanzaBooster>().Multiplier : PossibleBonanza.Multiplier; }
        }

        public bool IsLevelBlastBoostMeTooltipShown { get; private set; }

        public bool IsBonanzaBoostMeTooltipShown { get; private set; }

        public bool IsBonanzaGiveYourMoreTooltipShown { get; private set; }

        public void MarkLevelBlastBoostMeTooltipShown(bool shown)
        {
            IsLevelBlastBoostMeTooltipShown = shown;
        }

        public void MarkBonanzaBoostMeTooltipShown(bool shown = true)
        {
            IsBonanzaBoostMeTooltipShown = shown;
        }

        public void MarkBonanzaGiveYourMoreTooltipShown()
        {
            IsBonanzaGiveYourMoreTooltipShown = true;
        }

        /// <summary>
        /// Applies a server snapshot. With replace, types missing from the snapshot are disposed
        /// and removed. Without it, they stay. For example, a DTO with LevelBlast at 300 seconds
        /// and Bonanza at 0 puts LevelBlast, and with replace an older Bonanza is dropped.
        /// </summary>
        public void SetBoosters(BoostersDto boosters, bool replace)
        {
            var sent = new HashSet<BoosterTypes>();
            // A null DTO is treated as empty, which with replace clears every booster.
            foreach (var info in (boosters ?? new BoostersDto()).Values)
            {
                // Entries with an error, no additional data or no remaining time are ignored and
                // do not count as sent.
                if (info == null || info.errorCode != 0 || info.additionalData == null || info.additionalData.timeToFinish <= 0)
                    continue;
                // Unknown sku values are logged and skipped, so they are never stored under an
                // undefined key.
                if (!Enum.IsDefined(typeof(BoosterTypes), info.skuId))
                {
                    Log.Warn("Unknown booster type " + (int)info.skuId);
                    continue;
                }

                Boosters.Put(BoostersFactory.Create(info), info.skuId);
                sent.Add(info.skuId);
            }

            if (replace)
            {
                // ToList copies the keys first, because Drop removes entries and the dictionary
                // cannot change during enumeration.
                foreach (var type in Boosters.Keys.Where(t => !sent.Contains(t)).ToList())
                    Boosters.Drop(type);
            }

            Boosters.RaiseItemsChanged();
        }

        /// <summary>
        /// Adds time to a still-active booster of the same type, ignoring the new multiplier and
        /// digit. Otherwise it stores a new booster built from the arguments, replacing and
        /// disposing any expired one.
        /// </summary>
        public void AddBooster(BoosterTypes type, double multiplier, int timeToFinish, int levelLastDigit)
        {
            BoosterBase booster;
            if (Boosters.TryGetValue(type, out booster) && booster.IsActive())
                booster.AddTime(timeToFinish);
            else
                Boosters.Put(BoostersFactory.Create(BoostersFactory.CreateInfo(type, multiplier, timeToFinish, levelLastDigit)), type);

            Boosters.RaiseItemsChanged();
        }

        /// <summary>
        /// Removes every booster that is no longer active, logging each. It raises ItemsChanged
        /// only when something was removed and always returns a completed task.
        /// </summary>
        public Task ShowExpired(ControllerBase controller)
        {
            var expired = Boosters.Where(b => !b.Value.IsActive()).Select(b => b.Key).ToList();
            if (expired.Count > 0)
            {
                foreach (var type in expired)
                {
                    Log.Info("Booster expired: " + type);
                    Boosters.Drop(type);
                }
                Boosters.RaiseItemsChanged();
            }
            return Task.CompletedTask;
        }

        private void SetPossibleBoosters(PaymentPage<BoostersData> page)
        {
            // A null page or null option list yields empty options, which resets both fallbacks to
            // their no-option form.
            var options = page != null && page.options != null ? page.options : new List<Option<BoostersData>>();
            _possibleLevelBlast = BoostersFactory.CreatePossibleLevelBlast(PickOption(options, BoosterTypes.LevelBlast));
            _possibleBonanza = BoostersFactory.CreatePossibleBonanza(PickOption(options, BoosterTypes.WhiteWedgeBonanza));
        }

        private static Option<BoostersData> PickOption(IEnumerable<Option<BoostersData>> options, BoosterTypes type)
        {
            // Only options with sku data whose id equals the booster type's numeric value are
            // considered.
            var ofType = options.Where(o => o.skuData != null && o.skuData.data != null && o.skuData.id == (int)type).ToList();
            // Prefers the option flagged as default, then the first match, else null.
            return ofType.FirstOrDefault(o => o.defaultOption) ?? ofType.FirstOrDefault();
        }

        private bool IsActive(BoosterTypes type)
        {
            BoosterBase booster;
            return Boosters.TryGetValue(type, out booster) && booster.IsActive();
        }
    }
}
