/*
 * Holds fast-cash promotion state: the promo icon ids found in the paytable, a display value per
 * reel, and the promo wins of the last spin. Initialize seeds each reel value from the bet times a
 * server-sent multiplier. SetResponse then resets the win list and total and overwrites the value
 * of each reel that won through a single promo icon. The promo counts as enabled only after
 * Initialize has found the main promo icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
    internal class FastCashPromotionRepository : IPromotionRepository
    {
        private const string PromotionIconName = "Promo scatter backs";
        private const string AdditionalIconName = "Promo scatter backs for FS";

        public bool PromoEnabled => PromoIcons != null && PromoIcons.Length > 0;

        public int[] PromoIcons { get; private set; }

        public List<IconInfo> WinIcons { get; private set; }

        public double[] ValuesPerReel { get; private set; }

        public double WinResult { get; private set; }


        public void Initialize(StartGameResponseEx response)
        {
            if (response.PayTable != null)
            {
                var promoIcon = response.PayTable.GetIconByName(PromotionIconName);
                if (promoIcon != null)
                {
                    WinIcons = new List<IconInfo>();
                    ValuesPerReel = new double[response.ViewReels.Count];

                    var multipliers = response
                        .AsNre()
                        .scatterBucksFeatureData.scatterBucksReelInfos
                        .Where(info => info.iconId == promoIcon.id)
                        .Select(info => info.multipliers)
                        .ToList();

                    for (int i = 0; i < ValuesPerReel.Length; ++i)
                    {
                        // Multiplier lists are reused cyclically by reel, and only the first entry
                        // of each list is used. For example, with 5 reels and 3 lists, reel 3 uses
                        // list 0 and reel 4 uses list 1. A bet of 2 with multiplier 10 gives 20.
                        ValuesPerReel[i] = (double) response.Bet.BetValue * multipliers[i % multipliers.Count][0];
                    }

                    var additionalIcon = response.PayTable.GetIconByName(AdditionalIconName);
                    if (additionalIcon != null)
                    {
                        PromoIcons = new[] { promoIcon.id, additionalIcon.id };
                    }
                    else
                    {
                        PromoIcons = new[] { promoIcon.id };
                    }
                }
            }
        }

        public void SetResponse(SpinResponseEx response)
        {
            WinResult = 0;
            if (WinIcons.Count > 0)
            {
                WinIcons.Clear();
            }

            foreach (Line line in response.WinLines)
            {
                // Only lines with a single position are treated as promo hits. The flat index is
                // row-major: with 5 reels, index 7 is reel 2, row 1.
                if (line.IconsIndexes.Count == 1)
                {
                    int reelId = line.IconsIndexes[0] % response.ViewReels.Count;
                    int rowId = line.IconsIndexes[0] / response.ViewReels.Count;
                    int icon = response.ViewReels[reelId][rowId];
                    if (PromoIcons.Contains(icon))
                    {
                        WinIcons.Add(new IconInfo() { ReelId = reelId, RowId = rowId, IconId = icon });
                        // Replaces the reel's seeded value with the actual win. That value stays
                        // until a later win on the same reel.
                        ValuesPerReel[reelId] = line.WinAmount;
                        WinResult += line.WinAmount;
                    }
                }
            }
        }

    }
}
