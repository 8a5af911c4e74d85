/*
 * Runs an on-device editor for custom reel layouts, which each CustomCheatEvent turns on or off;
 * slots whose game API is GameApiOreProvider get a popup instead. The first time it is turned on,
 * it builds two overlays under icons_holder: a green grid mirroring the active layout in
 * CustomCheatConfig and a blue palette of icon indices. It also builds a bottom panel that lists
 * the layouts and shows the current view reels. Clicking a grid cell opens the palette, and
 * picking an icon writes it into the layout and returns to the grid; choosing a layout on the
 * bottom panel reloads the grid. While the editor is on, the root scene and the siblings of
 * icons_holder that were active are switched off. Turning it off restores them and saves the
 * layouts to file.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using MinigamePlatform;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatComponent : SlotComponentBase
    {
        private readonly Game _game;
        private readonly bool _isOreSlot;
        private bool _enabled;
        /// <summary>
        /// Sibling objects of icons_holder, each paired with whether it was active when the editor
        /// was last turned on. Only those that were active are hidden and later shown again.
        /// </summary>
        private readonly List<Tuple<SceneObject, bool>> _objectsToHide = new List<Tuple<SceneObject, bool>>();
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly ResourceManager _resourceManage;
        private IHierarchicContentManager _textContentManager;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly CustomCheatGameDirectory _gameDirectory;
        private readonly GameStateMachineComponent _gameStateMachineComponent;
        private readonly GameSession _gameSession;
        private SceneObject _iconHolder;
        private SceneObject _slotEndObject;
        private CustomCheatEventFilter _eventFilter;
        private SceneObject _allAvailableIconsScene;
        private SceneObject _configCheatIconsScene;
        /// <summary>
        /// Width and height in pixels of one grid cell, set in PrepareCustomCheat and used to size
        /// and place every cell.
        /// </summary>
        private int _stepX;
        private int _stepY;
        private CustomCheatFileManager _configFileManager;
        private CustomCheatBottomPanel _bottomPanel;
        private CustomCheatIcon _iconToChange;

        /// <summary>
        /// Indexed [row, column]. It is kept so that selecting another layout can re-index the
        /// existing cells instead of building new ones.
        /// </summary>
        private CustomCheatIcon[,] _activeConfigIcons;

        private IconsSceneObject _allAvailableIcons;
        private IconsSceneObject _configCheatIcons;
        
        public CustomCheatComponent(Game game,
                                    IGameApi gameApi,
                                    IOverlayFactory loadingOverlayFactory,
                                    UIFactory uiFactory,
                                    ResourceManager resourceManager,
                                    MachinesEventAggregator machinesEventAggregator,
                                    CustomCheatGameDirectory gameDirectory,
                                    GameStateMachineComponent gameStateMachineComponent,
                                    GameSession gameSession)
        {
            _game = game;
            _isOreSlot = gameApi is GameApiOreProvider;
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _machinesEventAggregator = machinesEventAggregator;
            _gameDirectory = gameDirectory;
            _gameStateMachineComponent = gameStateMachineComponent;
            _gameSession = gameSession;
            _resourceManage = resourceManager;
        }

        protected override bool HandleEvent(IEvent e)
        {
            var customCheatEvent = e as CustomCheatEvent;
            if (customCheatEvent != null)
            {
                // The popup is started without being awaited, and the event goes on to the base
                // handler instead of being marked handled.
                if (_isOreSlot)
                {
                    ShowUnSupportedPopup();
                    return base.HandleEvent(e);
                }
                    
                // Turning off saves the layouts before the overlays are hidden and the bottom
                // panel is enabled again.
                if (_enabled)
                {    
                    _enabled = false;
                    _configFileManager.Save();
                    CustomCheatSetActive(_enabled);
                }
                else
                {
                    _enabled = true;

                    // Create only when enabling
                    if (_allAvailableIconsScene == null)
                    {
                        // After this runs, _allAvailableIconsScene is never null again, even when
                        // CreateScroll swaps it for the scroll area, so the build happens once per
                        // component.
                        PrepareCustomCheat();
                    }

                    CustomCheatSetActive(_enabled);
                    // CustomCheatSetActive shows both overlays, so the palette is hidden again to
                    // open the editor on the layout grid.
                    SetActive(_allAvailableIconsScene, false);
                }

                return true;
            }

            return base.HandleEvent(e);
        }

        private async void ShowUnSupportedPopup()
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () =>
                                                                  _uiFactory.CreateAndInitialize<GenericPopup>().WithOneButton(AppResources.Popups_btnName_Ok, "Custom Cheat").
                                                                             WithText("Oops, this slot have old reel engine" + Environment.NewLine + "and not supported custom cheat from device."));
        }

        private void PrepareCustomCheat()
        {
            // Sized from Params at build time; the later row and column loops assume the same
            // counts.
            _activeConfigIcons = new CustomCheatIcon[Params.SlotRows, Params.SlotColumns];

            var ownedTextContentManager = _resourceManage.GetOwnedContentManager("DebugFont");
            _textContentManager = ownedTextContentManager.Resource;

            _iconHolder = GameEnvironment.RootScene.BFSearch<SceneObject>("icons_holder");
            Vector2D reelStartPosition = _iconHolder.BFSearch<SceneObject>("slot_start").Model.Position;
            _slotEndObject = _iconHolder.BFSearch<SceneObject>("slot_end");
            Vector2D reelEndPosition = _slotEndObject.Model.Position;

            // The cast applies to the difference before the integer division. With slot_start at X
            // 0, slot_end at X 810 and 5 columns, the step is 810 / 4 = 202 and the remainder is
            // dropped. One column or one row would divide by zero.
            _stepX = (int)(reelEndPosition.X - reelStartPosition.X) / (Params.SlotColumns - 1);
            _stepY = (int) (reelEndPosition.Y - reelStartPosition.Y) / (Params.SlotRows - 1);

            // Built from slot_start's position and from slot_end's position plus its size, and
            // used as the colored backdrop for both overlays.
            var smallerOnData = new RectangleF(
                                    reelStartPosition.X,
                                    reelStartPosition.Y,
                                    reelEndPosition.X + _slotEndObject.Model.Size.Width,
                                    reelEndPosition.Y + _slotEndObject.Model.Size.Height);

            _allAvailableIconsScene = new ColoringSceneObject(_game, Color.Blue, smallerOnData);
            _allAvailableIcons = new IconsSceneObject(_game, null);
            _allAvailableIconsScene.AddChild(_allAvailableIcons);

            //config icons
            _configCheatIconsScene = new ColoringSceneObject(_game, Color.Green, smallerOnData);
            _eventFilter = new CustomCheatEventFilter(_configCheatIconsScene);
            _configCheatIcons = new IconsSceneObject(_game, null);
            _configCheatIconsScene.AddChild(_configCheatIcons);

            // The layout store is static, so the file is read only while the store is still empty;
            // layouts already in memory from an earlier component are kept as they are.
            _configFileManager = new CustomCheatFileManager(_gameDirectory.GetDirectory());
            if (CustomCheatConfig.AllConfigs.Count == 0)
            {
                _configFileManager.Read();
            }

            // The grid is built first because it may seed the store with the current view reels.
            // The palette step then adds both overlays to the slot.
            CreateConfigIconsPanel();
            CreateAllAvailableIconsPanel();

            // CreateConfigIconsPanel only pads short layouts; this call also drops extra rows.
            CustomCheatConfig.Update(Params.SlotRows);

            // Slot-specific layouts are appended after those read from file, so the file layouts
            // keep their indices. OnStop removes them again from the shared store.
            var specificCheatConfigs = new SpecificCheatConfigs();
            AddSpecificConfigs(specificCheatConfigs);
            foreach (var specificCheatConfig in specificCheatConfigs.Data)
            {
                CustomCheatConfig.AddConfig(specificCheatConfig.Item1, specificCheatConfig.Item2, specificCheatConfig.Item3);
            }

            var customCheatSpinsSender = new CustomCheatSpinsSender(_game,
                                                                    _gameStateMachineComponent,
                                                                    _machinesEventAggregator,
                                                                    _gameSession,
                                                                    _textContentManager);

            Scenes.BottomPanelScene.AddOwnerhip(ownedTextContentManager);
            _bottomPanel = new CustomCheatBottomPanel(_game, Scenes.BottomPanelScene, _textContentManager, customCheatSpinsSender);
            _bottomPanel.Selected += BottomPanelOnSelected;

            _bottomPanel.PanelUpdate(CustomCheatConfig.ActiveIndex);

            // The bottom panel starts with the view reels of the initial game response and is
            // refreshed each time the request state exits.
            var viewReelsConfig = GetViewReelsConfig(GameEnvironment.GameStateMachine.InitGame.CurrentResponse.ViewReels);
            _bottomPanel.ViewReelsUpdate(viewReelsConfig);

            // Subscribed once here and removed in OnStop.
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
        }

        /// <summary>
        /// Empty here. A derived component can fill the collection, and each entry's three items
        /// become the layout, cheat type and name passed to AddConfig.
        /// </summary>
        protected virtual void AddSpecificConfigs(SpecificCheatConfigs specificCheatConfigs)
        {
            
        }

        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            // A null response is ignored, leaving the panel on the last view reels.
            if (_bottomPanel != null && current != null)
            {
                var viewReelsConfig = GetViewReelsConfig(current.ViewReels);
                _bottomPanel.ViewReelsUpdate(viewReelsConfig);
            }
        }

        /// <summary>
        /// Switches the active layout and brings its row count to Params.SlotRows. It then
        /// re-indexes each grid cell from Values[row][column], refreshes the panel and returns to
        /// the grid view.
        /// </summary>
        private void BottomPanelOnSelected(int index)
        {
            CustomCheatConfig.SetActiveConfig(index);
            CustomCheatConfig.Update(Params.SlotRows);

            for (var i = 0; i < Params.SlotRows; i++)
            {
                for (var j = 0; j < Params.SlotColumns; j++)
                {
                    _activeConfigIcons[i, j].ChangeIconIndex(CustomCheatConfig.Values[i][j]);
                }
            }

            _bottomPanel.PanelUpdate(index);
            SetActive(_allAvailableIconsScene, false);
            SetActive(_configCheatIconsScene, true);
        }

        #region CreatePanels

        private void CreateAllAvailableIconsPanel()
        {
            var stepRows = 0;
            var stepColumn = 0;
            var lastIconPostion = Vector2D.Zero;
            // Lays out icon indices 0 to 32 left to right, wrapping after Params.SlotColumns
            // cells. With 5 columns, index 7 lands at row 1, column 2.
            for (var iconIndex = 0; iconIndex < 33; iconIndex++)
            {
                var cheatIcon = CreateCheatIcon(iconIndex, stepColumn, stepRows, _allAvailableIcons);
                // Cells whose index has no sprite are still added and show their number. Nothing
                // subscribes to their Selected event, and they do not count toward the scroll
                // decision.
                if (cheatIcon.IsSpritePresent)
                {
                    lastIconPostion = cheatIcon.Model.Position;
                    cheatIcon.Selected += OnIconSelected;
                }

                _allAvailableIconsScene.AddChild(cheatIcon);

                if (++stepColumn % Params.SlotColumns == 0)
                {
                    stepColumn = 0;
                    stepRows++;
                }
            }

            // The layout grid joins the slot here, before the palette or its scroll area.
            AddToSlot(_configCheatIconsScene);

            // Scrolling is needed when the last sprite cell sits lower than the vertical middle of
            // slot_end.
            var needScroll =
                lastIconPostion.Y > _slotEndObject.Model.Position.Y + _slotEndObject.Model.Size.Height * 0.5f;
            if (needScroll)
            {
                CreateScroll(lastIconPostion);
            }
            else
            {
                AddToSlot(_allAvailableIconsScene);
            }
        }

        /// <summary>
        /// With an empty store, the active layout is seeded from the initial view reels with cheat
        /// type None. Otherwise, a layout shorter than Params.SlotRows is padded so every grid row
        /// can be read.
        /// </summary>
        private void CreateConfigIconsPanel()
        {
            if (CustomCheatConfig.AllConfigs.Count == 0)
            {
                var viewReelsConfig = GetViewReelsConfig(GameEnvironment.GameStateMachine.InitGame.CurrentResponse.ViewReels);
                CustomCheatConfig.AddConfig(viewReelsConfig);
            }
            else if (CustomCheatConfig.Values.Length < Params.SlotRows)
            {
                CustomCheatConfig.Update(Params.SlotRows);
            }

            for (var i = 0; i < Params.SlotRows; i++)
            {
                for (var j = 0; j < Params.SlotColumns; j++)
                {
                    var cheatIcon = CreateCheatIcon(CustomCheatConfig.Values[i][j], j, i, _configCheatIcons);
                    cheatIcon.Selected += OnConfigCheatIconOnSelected;

                    _configCheatIconsScene.AddChild(cheatIcon);
                    _activeConfigIcons[i, j] = cheatIcon;
                }
            }
        }

        #endregion CreatePanels

        private void FindObjectsToHide()
        {
            // When icons_holder has no SceneObject parent, the previous snapshot is left as it is.
            var iconHolderParent = _iconHolder.Parent as SceneObject;
            if (iconHolderParent == null)
            {
                return;
            }

            _objectsToHide.Clear();
            // Candidates are the parent's SceneObject components that have an Id. icons_holder
            // itself and slot_bg are excluded, so those two are never toggled here.
            var candidates = iconHolderParent.Components.All.Select(component => component as SceneObject)
                                                            .Where(so => so != null && so.Id != null && !so.Equals(_iconHolder) && so.Id != "slot_bg");

            foreach (var sceneObject in candidates)
            {
                _objectsToHide.Add(new Tuple<SceneObject, bool>(sceneObject, sceneObject.Active));
            }
        }

        /// <summary>
        /// Wraps the palette in a scroll area whose content reaches the last icon row and whose
        /// visible size ends at slot_end. It then swaps the field, so later show and hide calls act
        /// on the scroll area.
        /// </summary>
        private void CreateScroll(Vector2D lastIconPostion)
        {
            var scrollAreaSize = new Size((int)_slotEndObject.Model.Position.X + _slotEndObject.Model.Size.Width,
                                         (int)lastIconPostion.Y + _slotEndObject.Model.Size.Height);

            var scrollArea = new Evtero.SceneV2.Widgets.ScrollArea(_game, scrollAreaSize)
            {
                TouchableArea = new Evtero.Rectangle(scrollAreaSize)
            };

            _allAvailableIconsScene.Model.Size = scrollAreaSize;
            scrollArea.Model.Size = new Size((int)_slotEndObject.Model.Position.X + _slotEndObject.Model.Size.Width, (int)_slotEndObject.Model.Position.Y + _slotEndObject.Model.Size.Height);

            scrollArea.AddContent(_allAvailableIconsScene);

            AddToSlot(scrollArea);

            _allAvailableIconsScene = scrollArea;
        }

        private void AddToSlot(SceneObject sceneObject)
        {
            GameEnvironment.TickableObject.AddChild(sceneObject);
            _iconHolder.AddChild(sceneObject);
        }

        /// <summary>
        /// Turning on takes the sibling snapshot first, so turning off restores the states seen at
        /// that moment. Objects that were inactive then stay untouched both ways.
        /// </summary>
        private void CustomCheatSetActive(bool enable)
        {
            if (enable)
            {
                _eventFilter.Enable = true;
                _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);

                FindObjectsToHide();
            }
            else
            {
                _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            }
            
            GameEnvironment.RootScene.Active = !enable;

            foreach (var sceneObjectTuple in _objectsToHide.Where(sceneObject => sceneObject.Item2))
            {
                SetActive(sceneObjectTuple.Item1, !enable);
            }

            SetActive(_allAvailableIconsScene, enable);
            SetActive(_configCheatIconsScene, enable);

            _bottomPanel.Enable = enable;
        }

        /// <summary>
        /// Remembers which grid cell to edit and swaps to the palette; OnIconSelected relies on
        /// this having run first.
        /// </summary>
        private void OnConfigCheatIconOnSelected(CustomCheatIcon icon)
        {
            _iconToChange = icon;
            SetActive(_allAvailableIconsScene, true);
            SetActive(_configCheatIconsScene, false);
        }

        private void OnIconSelected(CustomCheatIcon icon)
        {
            _iconToChange.ChangeIconIndex(icon.IconIndex);
            // ChangeValue indexes its list by the third argument and the array by the second.
            // Passing Column then Row therefore writes Values[Row][Column], the same cell the grid
            // reads.
            CustomCheatConfig.ChangeValue(icon.IconIndex, _iconToChange.PositionInReels.Column, _iconToChange.PositionInReels.Row);
            _bottomPanel.PanelUpdate(CustomCheatConfig.ActiveIndex);
            SetActive(_allAvailableIconsScene, false);
            SetActive(_configCheatIconsScene, true);
        }

        private static void SetActive(DrawableGameComponent sceneObject, bool enable)
        {
            sceneObject.Active = enable;
            sceneObject.Visible = enable;
        }

        #region Creator

        /// <summary>
        /// Each cell gets its own text object, using the DebugFont content and
        /// NeuronBlackSmall.fnt, that shows its index. The cell is placed by the current step size.
        /// </summary>
        private CustomCheatIcon CreateCheatIcon(int iconIndex, int column, int row, IconsSceneObject iconsSceneObject)
        {
            var textCheatIcon = new TextSceneObject(_game, _textContentManager, "NeuronBlackSmall.fnt");

            var cheatIcon = new CustomCheatIcon(iconIndex,
                                                _game,
                                                GameEnvironment.IconModel,
                                                textCheatIcon,
                                                iconsSceneObject);

            cheatIcon.SetPosition(_stepX, _stepY, column, row);

            return cheatIcon;
        }

        #endregion Creator

        /// <summary>
        /// Removing the slot-specific layouts keeps them from piling up in the static store when
        /// another slot's component adds its own.
        /// </summary>
        protected override void OnStop()
        {
            if (_bottomPanel != null)
            {
                _bottomPanel.Selected -= BottomPanelOnSelected;
            }

            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;

            CustomCheatConfig.RemoveSpecificConfigsForSlot();
        }

        /// <summary>
        /// Transposes per-reel lists into per-row arrays, so [[1,2,3],[4,5,6]] gives [1,4], [2,5],
        /// [3,6]. The row count comes from the first reel, so an empty list makes First() throw.
        /// </summary>
        private List<int[]> GetViewReelsConfig(IReadOnlyList<List<int>> viewReels)
        {
            var viewReelsConfig = new List<int[]>();

            for (var i = 0; i < viewReels.First().Count; i++)
            {
                var rowsConfig = new int[viewReels.Count];

                for (var j = 0; j < viewReels.Count; j++)
                {
                    rowsConfig[j] = viewReels[j][i];
                }

                viewReelsConfig.Add(rowsConfig);
            }

            return viewReelsConfig;
        }
    }
}
