/*
 * Combination-based n-in-a-row check that picks the icon from the spin's Combination data instead
 * of from win lines. GetIconId gates on HasCombination, then filters and ranks combinations by
 * coins. It returns the first icon of the best combination that the base class's IsIdCorrect
 * accepts, and the base then shows and shares it.
 */
using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using SM.Segmentation.API;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public class XInRowPopupComponent : XInRowPopupComponentBase
    {
        public XInRowPopupComponent(UIFactory uiFactory,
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
        /// CollectAdditionalInfo runs before filtering. When there is no combination, or none
        /// qualifies, the shared Empty instance is returned.
        /// </summary>
        public override PopupIconInfo GetIconId(SpinResponseEx response)
        {
            if (response.Combination.HasCombination)
            {
                CollectAdditionalInfo(response);
                var winLines = GetMatchedWinLines(response);

                if (winLines.Length > 0)
                {
                    return GetCorrectIconId(winLines, response);
                }
            }

            return PopupIconInfo.Empty;
        }

        /// <summary>
        /// Each icon's IconId is used directly, with no reel lookup, and the count is the whole
        /// combination's icon count. A combination made only of excluded icons falls through to the
        /// next one.
        /// </summary>
        protected virtual PopupIconInfo GetCorrectIconId(CombinationInfo[] winLines, SpinResponseEx response)
        {
            foreach (var winLine in winLines)
            {
                foreach (var icon in winLine.Icons)
                {
                    if (IsIdCorrect(icon.IconId, Params, winLine.Icons.Select(i => i.IconId).ToArray()))
                    {
                        return new PopupIconInfo
                        {
                            Index = icon.IconId,
                            Size = GetIconSize(),
                            Count = winLine.Icons.Count
                        };
                    }
                }
            }

            return PopupIconInfo.Empty;
        }

        /// <summary>
        /// Maps each combination position to the icon drawn there through the base ToIconDrawId, in
        /// the same way as the line-based variant.
        /// </summary>
        protected virtual int[] GetIconDrawIds(SpinResponseEx response, GameNRE.Model.NreCombinationInfo winLine)
        {
            var ids = new int[winLine.positions.Length];
            for (var i = 0; i < winLine.positions.Length; i++)
            {
                ids[i] = ToIconDrawId(response.ViewReels, winLine.positions[i]);
            }

            return ids;
        }

        protected virtual int GetIconsAmount(GameNRE.Model.NreCombinationInfo winLine)
        {
            return winLine.positions.Length;
        }

        /// <summary>
        /// Coins are looked up by combination id. Only combinations with at least
        /// MinIconsForRowPopup icons and positive coins remain, sorted by coins descending, with
        /// ties kept in GetAll order. Example: coins of 30 and 120 give the order 120 then 30.
        /// </summary>
        protected virtual CombinationInfo[] GetMatchedWinLines(SpinResponseEx response)
        {
            return response.Combination.GetAll()
                .Where(p => p.Icons.Count >= Params.MinIconsForRowPopup
                            && response.Combination.GetCoinsByCombinationIds(p.Id) > 0)
                .OrderByDescending(p => response.Combination.GetCoinsByCombinationIds(p.Id))
                .ToArray();
        }
    }
}
