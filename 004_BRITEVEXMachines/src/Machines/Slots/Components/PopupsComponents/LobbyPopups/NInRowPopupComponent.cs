/*
 * Legacy win-line variant of the n-in-a-row check, marked obsolete in favour of
 * XInRowPopupComponent. It ranks the spin's qualifying win lines by payout, reads the icons drawn
 * at each line's positions and returns the first one the base class accepts. The base class then
 * shows and shares that icon.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.SlotEngine;
using SM.Segmentation.API;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    [System.Obsolete("Use XInRowPopupComponent")]
    public class NInRowPopupComponent : XInRowPopupComponentBase, IFeatureCore
    {
        public NInRowPopupComponent(UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            IFeatureProvider featureProvider,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
            GenericCommandProxy commandProxy)
            : base(uiFactory,
                   loadingOverlayFactory,
                   commandFactory,
                   featureProvider,
                   inGameNotificationsRepository,
                   commandProxy)
        {
        }

        /// <summary>
        /// Only spins with at least one win line are examined, and CollectAdditionalInfo runs
        /// before filtering. Returning the shared Empty instance means no popup is shown.
        /// </summary>
        public override PopupIconInfo GetIconId(SpinResponseEx response)
        {
            if (response.WinLines.Count > 0)
            {
                CollectAdditionalInfo(response);

                var winLines = GetMatchedWinLines(response);

                if (winLines.Length > 0)
                {
                    return GetIconId(winLines, response);
                }
            }

            return PopupIconInfo.Empty;
        }

        /// <summary>
        /// Keeps lines with at least MinIconsForRowPopup positions and a positive win, highest win
        /// first. The sort is stable, so equal wins keep their original order. Example with a
        /// minimum of 3: lines of (4 icons, 50) and (5 icons, 200) give the order 200 then 50, and
        /// a 2-icon line is dropped.
        /// </summary>
        protected virtual Line[] GetMatchedWinLines(SpinResponseEx response)
        {
            return response.WinLines.Where(p => p.IconsIndexes.Count >= Params.MinIconsForRowPopup
                            && p.WinAmount > 0)
                            .OrderByDescending(p => p.WinAmount)
                            .ToArray();
        }

        /// <summary>
        /// Lines are tried in ranked order and their icons in position order. The first id passing
        /// IsIdCorrect is returned, so a top line made only of wilds yields to the next line.
        /// </summary>
        protected virtual PopupIconInfo GetIconId(Line[] winLines, SpinResponseEx response)
        {
            foreach (var winLine in winLines)
            {
                var ids = ToIconDrawIds(response, winLine);
                foreach (var id in ids)
                {
                    if (IsIdCorrect(id, Params, ids))
                    {
                        return new PopupIconInfo
                        {
                            Index = id,
                            Size = GetIconSize(),
                            Count = GetIconsCount(winLine)
                        };
                    }
                }
            }

            return PopupIconInfo.Empty;
        }

        /// <summary>
        /// Each position index is resolved against ViewReels, giving the icon actually drawn at
        /// that position.
        /// </summary>
        protected virtual int[] ToIconDrawIds(SpinResponseEx response, Line winLine)
        {
            var ids = new int[winLine.IconsIndexes.Count];
            for (var i = 0; i < winLine.IconsIndexes.Count; i++)
            {
                ids[i] = ToIconDrawId(response.ViewReels, winLine.IconsIndexes[i]);
            }

            return ids;
        }

        protected virtual int GetIconsCount(Line winLine)
        {
            return winLine.IconsIndexes.Count;
        }

        public virtual void InitData(Dictionary<string, object> data)
        {
            JsonUtils.SetFieldsFor(this, data);
        }
    }
}
