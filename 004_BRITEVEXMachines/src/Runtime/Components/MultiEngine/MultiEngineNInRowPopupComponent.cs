/*
 * Shows the N-in-a-row popup for a slot with several reel engines. GetMatchedWinLines keeps paying
 * lines that meet the row threshold of an engine they map to and sorts them by win. GetIconId
 * walks those lines, skips any not on an engine active in the latest response, and returns the
 * first non-wild icon along with that line's icon count. When UseHqIcons is on, ShowViewAndShare
 * loads a separate high-quality icon scene before the base flow, GetIconSprite draws from it, and
 * ShowAndShareCommon disposes it afterwards; otherwise sprites come from the current icon model.
 */
#pragma warning disable 0618

using System;
using System.Collections.Generic;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using Evtero;
using Evtero.Graphics.Content;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Services;
using BRITEVEX.Machines.Houses.MachineActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Info;
using SM.Segmentation.API;
using System.Linq;
using System.Threading.Tasks;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Utils;
using SM.ReelsEngine;
using BRITEVEX.Machines.UI;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    class MultiEngineNInRowPopupComponent : SymbolsIconNInRowPopupComponent, IFeatureCore
    {
        private const string IconsSceneObject = "slot/slot_addition/scene.object";

        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        private readonly MultiEngineResponseHolderComponent _responseHolder;
        private AbstractNode _iconScene;
        /// <summary>
        /// Keyed by the N of each "icon_N" node in the high-quality scene; rebuilt on every
        /// BuildScene.
        /// </summary>
        private readonly Dictionary<int, AbstractNode> _hqIcons = new Dictionary<int, AbstractNode>();
        /// <summary>
        /// Sets the upper bound for the ids BuildScene probes: with 30, nodes "icon_0" to "icon_29"
        /// are looked up.
        /// </summary>
        private int _iconsCount = 30;

        public bool UseHqIcons { get; set; }

        public int IconsCount { get { return _iconsCount; } set { _iconsCount = value; } }

        /// <summary>
        /// Optional id remap that GetIconSprite uses in both modes: it gives the high-quality node
        /// id when UseHqIcons is on and the regular icon id otherwise.
        /// </summary>
        public Dictionary<int, int> RegularToHqMapping { get; set; }

        public MultiEngineNInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory, MultiEngineReelConfigComponent configComponent, MultiEngineResponseHolderComponent responseHolder, IFeatureProvider featureProvider, IInGameNotificationsRepositoryProducer inGameNotificationsRepository, GenericCommandProxy commandProxy)
            : base(uiFactory, loadingOverlayFactory, commandFactory, featureProvider, inGameNotificationsRepository, commandProxy)
        {
            ConfigComponent = configComponent;
            _responseHolder = responseHolder;
        }

        protected override void OnInitialize()
        {
        }

        protected override async Task<bool> ShowViewAndShare(SpinResponseEx spinResponce, PopupIconInfo info)
        {
            if (UseHqIcons)
            {
                BuildScene();
                // Takes the popup size from the scene's "placeholder" node, replacing the size
                // GetIconId took from the engine's "slot_start_{index}" node.
                info.Size = _iconScene.FindById<ContainerNode>("placeholder").BoundingRect.Size;
                return await base.ShowViewAndShare(spinResponce, info);
            }
            else
            {
                return await base.ShowViewAndShare(spinResponce, info);
            }
        }

        protected override async Task ShowAndShareCommon(Func<PopupIconInfo, Task<bool>> showViewAction, SpinResponseEx spinResponce, PopupIconInfo iconInfo)
        {
            await base.ShowAndShareCommon(showViewAction, spinResponce, iconInfo);
            // Runs after the base flow has finished; if UseHqIcons was never on, no scene was
            // built and nothing is disposed.
            if (_iconScene != null)
            {
                _iconScene.Dispose();
            }
        }

        private void BuildScene()
        {
            _iconScene = ResourceUtils.CreateAndInitializeExt(SceneFactory, IconsSceneObject);
            // Clearing drops nodes from an earlier scene, so ids missing from the new scene are
            // not served from the old one.
            _hqIcons.Clear();
            for (var i = 0; i < _iconsCount; i++)
            {
                var node = _iconScene.FindById(string.Format("icon_{0}", i));
                if (node != null)
                {
                    _hqIcons[i] = node;
                }
            }
        }

        protected override Line[] GetMatchedWinLines(SpinResponseEx response)
        {
            var result = new List<Line>();
            // Serves as a pre-filter, since a line shorter than every engine's threshold cannot
            // qualify anywhere. With thresholds 3 and 5, a 4-icon line passes here and is kept
            // only if it maps to the engine whose threshold is 3.
            var minIconsForRowPopup = ConfigComponent.SlotsParams.Min(p => p.MinIconsForRowPopup);
            foreach (var line in response.WinLines)
            {
                if (line.WinAmount > 0 && line.IconsIndexes.Count >= minIconsForRowPopup)
                {
                    for (int i = 0; i < ConfigComponent.ReelMappings.Count; i++)
                    {
                        if (ConfigComponent.ReelMappings[i].IsMappedToThis(line) && line.IconsIndexes.Count >= ConfigComponent.SlotsParams[i].MinIconsForRowPopup)
                        {
                            result.Add(line);
                            // Stops at the first matching engine so a line mapped to several
                            // engines is added once.
                            break;
                        }
                    }
                }
            }
            // Sorts by win amount, largest first, so GetIconId tries the biggest win first.
            result.Sort((a, b) => b.WinAmount.CompareTo(a.WinAmount));
            return result.ToArray();
        }

        protected override PopupIconInfo GetIconId(Line[] winLines, SpinResponseEx response)
        {
            foreach (var winLine in winLines)
            {
                SlotParams prms = null;

                // Lines on engines inactive in the latest response get -1 and are skipped, even
                // though GetMatchedWinLines accepted them.
                var engineIndex = GetEngineIndex(winLine);

                if (engineIndex >= 0)
                {
                    prms = ConfigComponent.SlotsParams[engineIndex];
                }

                if (prms != null)
                {
                    foreach (var iconViewIndex in winLine.IconsIndexes)
                    {
                        // View indices run across the field row by row: with a field width of 5,
                        // index 7 is column 7 % 5 = 2 and row 7 / 5 = 1, and ViewReels is indexed
                        // by column first.
                        var icon = response.ViewReels[iconViewIndex % ConfigComponent.FieldSize.Width][iconViewIndex / ConfigComponent.FieldSize.Width];

                        // Wild icons are skipped; if every icon on a line is wild the next line is
                        // tried, and if no line yields an icon the result is PopupIconInfo.Empty.
                        if (!prms.WildIcons.Contains(icon))
                        {
                            return new PopupIconInfo
                            {
                                Index = icon,
                                Count = winLine.IconsIndexes.Count,
                                Size = GetIconSize(engineIndex)
                            };
                        }
                    }
                }
            }

            return PopupIconInfo.Empty;
        }

        protected virtual Size GetIconSize(int engineIndex)
        {
            return GameEnvironment.RootScene.BfSearch(string.Format("slot_start_{0}", engineIndex)).BoundingRect.Size;
        }

        protected int GetEngineIndex(Line winLine)
        {
            for (var i = 0; i < ConfigComponent.ReelMappings.Count; i++)
            {
                // Returns the lowest engine index that is both active and maps the line, or -1 if
                // none does.
                if (_responseHolder.ActiveEnginesFromResponse[i] && ConfigComponent.ReelMappings[i].IsMappedToThis(winLine))
                {
                    return i;
                }
            }

            return -1;
        }

        protected override IconsSceneObject GetIconSprite(int iconId, Size size)
        {
            AbstractNode iconObject = null;
            if (UseHqIcons)
            {
                // Without a mapping the icon id is used directly; with one, -1 is overwritten by
                // TryGetValue, and an id absent from the mapping gives no sprite.
                var hqId = RegularToHqMapping == null ? iconId : -1;
                if ((RegularToHqMapping == null || RegularToHqMapping.TryGetValue(iconId, out hqId)) && _hqIcons.ContainsKey(hqId))
                {
                    iconObject = _hqIcons[hqId];
                }
            }
            else
            {
                var regularId = iconId;
                int mappedId;
                if (RegularToHqMapping != null && RegularToHqMapping.TryGetValue(iconId, out mappedId))
                {
                    regularId = mappedId;
                }
                // Reads from GameEnvironment.IconModel, which the per-game-field icon model
                // component sets to the first engine's model.
                iconObject = SceneObjectNode.AsNode(GameEnvironment.IconModel.Icon(0, regularId, false));
            }

            if (iconObject != null)
            {
                return GetDrawableIconsSceneobject(iconObject, iconId, size);
            }

            return null;
        }

        protected virtual IconsSceneObject GetDrawableIconsSceneobject(AbstractNode iconObject, int iconId, Size size)
        {
            return new IconsSceneObject(iconObject.Game)
            {
                BoundingRect = new Rectangle(size),
                DrawableIcons = { new IconsInfo
                {
                    Icon = iconObject
                } }
            };
        }

        public void InitData(Dictionary<string, object> data)
        {
            // Both keys are required; a missing one throws KeyNotFoundException.
            ShowOnBigWins = Convert.ToBoolean(data["showOnBigWins"]);
            ShowDuringFreeSpins = Convert.ToBoolean(data["showDuringFreeSpins"]);
        }
    }
}
