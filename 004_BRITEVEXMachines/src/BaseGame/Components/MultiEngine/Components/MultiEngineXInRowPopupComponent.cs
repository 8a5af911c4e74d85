/*
 * Shows the "X in a row" popup for multi-engine machines, where each winning combination belongs
 * to one game field. Winning lines are kept only if they pay and meet their field's minimum icon
 * count, then ordered by payout; the first icon in that order that the base class accepts decides
 * the popup's icon, its size from the field's start node and its count. InitData reads optional
 * settings from a dictionary, including an icon id remap applied just before the popup info is
 * built.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Catalog.Halloween.Components;
using BRITEVEX.Machines.SlotEngine;
using SM.Segmentation.API;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    internal class MultiEngineXInRowPopupComponent : XInRowPopupComponent, IFeatureCore
    {
        /// <summary>
        /// Maps a winning icon id to the id shown in the popup; null until InitData reads a
        /// replaceIconsIdMap entry.
        /// </summary>
        public Dictionary<int, int> ReplaceIconsIdMap;

        private readonly MultiEngineReelConfigComponent _configComponent;

        public MultiEngineXInRowPopupComponent(
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            MultiEngineReelConfigComponent configComponent,
            IFeatureProvider featureProvider,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
            GenericCommandProxy commandProxy
            )
            : base(
            uiFactory,
            loadingOverlayFactory,
            commandFactory,
            featureProvider,
            inGameNotificationsRepository,
            commandProxy)
        {
            _configComponent = configComponent;
        }

        /// <summary>
        /// Empty override: nothing runs on initialize.
        /// </summary>
        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// The size comes from the bounding rectangle of the scene node named slot_start_ followed
        /// by the engine index.
        /// </summary>
        protected virtual Evtero.Size GetIconSize(int engineIndex)
        {
            return GameEnvironment.RootScene
                .BfSearch($"slot_start_{engineIndex}")
                .BoundingRect
                .Size;
        }

        /// <summary>
        /// A combination's field is taken from its first icon, so a paying combination with no
        /// icons makes First() throw. Example: with MinIconsForRowPopup 4 for that field, a paying
        /// 3-icon line is dropped and a 5-icon one kept.
        /// </summary>
        protected override CombinationInfo[] GetMatchedWinLines(SpinResponseEx response)
        {
            return response.Combination
                .GetAll()
                .Where(p => response.Combination.GetCoinsByCombinationIds(p.Id) > 0
                            && !(p.Icons.Count < _configComponent.SlotsParams[p.Icons.First().GameFieldIndex].MinIconsForRowPopup))
                    .OrderByDescending(p => response.Combination.GetCoinsByCombinationIds(p.Id))
                    .ToArray();
        }

        /// <summary>
        /// Checks lines in the given order, which GetMatchedWinLines sorts highest payout first,
        /// and icons in line order; returns on the first icon IsIdCorrect accepts, or
        /// PopupIconInfo.Empty when none is accepted.
        /// </summary>
        protected override PopupIconInfo GetCorrectIconId(CombinationInfo[] winLines, SpinResponseEx response)
        {
            foreach (var winLine in winLines)
            {
                var gameFieldId = winLine.Icons.First().GameFieldIndex;

                foreach (var combIcon in winLine.Icons)
                {
                    if (IsIdCorrect(combIcon.IconId, _configComponent.SlotsParams[gameFieldId], winLine.Icons.Select(i => i.IconId).ToArray()))
                    {
                        var iconId = combIcon.IconId;

                        // Example: with a map of {5: 7}, a winning icon 5 is reported as 7; ids
                        // missing from the map pass through unchanged.
                        if (ReplaceIconsIdMap != null && ReplaceIconsIdMap.ContainsKey(iconId))
                        {
                            iconId = ReplaceIconsIdMap[iconId];
                        }

                        return new PopupIconInfo
                        {
                            Index = iconId,
                            Size = GetIconSize(gameFieldId),
                            Count = winLine.Icons.Count
                        };
                    }
                }
            }

            return PopupIconInfo.Empty;
        }

        /// <summary>
        /// A null dictionary or an absent key leaves the current value untouched.
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            if (data == null)
            {
                return;
            }

            if (data.ContainsKey("replaceIconsIdMap"))
            {
                var replaceIcons = data["replaceIconsIdMap"];
                // The value goes through ToString and is parsed as JSON into int keys and values,
                // so it must be JSON object text such as {"5":7}.
                ReplaceIconsIdMap = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, int>>(replaceIcons.ToString());
            }
            
            if (data.ContainsKey("showOnBigWins"))
            {
                ShowOnBigWins = System.Convert.ToBoolean(data["showOnBigWins"]);
            }
            if (data.ContainsKey("showDuringFreeSpins"))
            {
                ShowDuringFreeSpins = System.Convert.ToBoolean(data["showDuringFreeSpins"]);
            }
            if(data.ContainsKey("dontShowForIcons"))
            {
                DontShowForIcons = BRITEVEX.Machines.SlotEngine.SlotEngineExt.GetIntArr(data["dontShowForIcons"]);
            }
        }
    }
}
