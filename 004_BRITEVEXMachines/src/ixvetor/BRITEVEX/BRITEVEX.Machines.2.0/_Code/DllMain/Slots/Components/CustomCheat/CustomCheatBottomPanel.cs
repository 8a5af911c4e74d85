/*
 * Builds a strip along the bottom of the screen: a horizontally scrolling row of tiles, one per
 * entry in CustomCheatConfig.AllConfigs, plus a group of SPINS, remove and ADD buttons on the
 * right. CustomCheatConfig is the shared store, tile i stands for config i, and
 * _selectedPanelIndex tracks the selected tile. Tiles for custom reel layouts show their reel
 * numbers and raise Selected. Other configs show their label and are made active directly.
 * ViewReelsUpdate supplies the layout that ADD stores, so it should be called before ADD is
 * pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatBottomPanel
    {
        private readonly IHierarchicContentManager _textContentManager;
        private readonly Game _game;
        private ColoringSceneObject _panel;
        private Size _cheatButtonSize;
        private float _navigateButtonWidth;
        private float _buttonsDistance;
        /// <summary>
        /// The empty default handler lets Selected be invoked without a null check.
        /// </summary>
        public event Action<int> Selected = _ => {};
        private int _selectedPanelIndex;
        private readonly List<CustomCheatConfigPanel> _configPanels = new List<CustomCheatConfigPanel>();
        private List<int[]> _config;
        private CustomCheatConfigPanel _minusBtn;
        private ScrollArea _scroll;
        private SceneObject _contentScroll;
        private readonly Color _pressedBtnColor = new Color(100, 0, 0);
        private readonly Color _disabledBtnColor = new Color(63, 53, 53);
        /// <summary>
        /// Holds the x position of the most recently created tile; ADD scrolls to it.
        /// </summary>
        private Vector2D _scrollOffset;
        /// <summary>
        /// Counts configs that are not layouts; it is incremented by every PanelUpdate call on such
        /// a config. Remove stays disabled while the tile count is at most this count plus one.
        /// </summary>
        private int _specificConfigsCount;

        public CustomCheatBottomPanel(Game game, SceneObject bottomPanelScene, IHierarchicContentManager textContentManager, CustomCheatSpinsSender spinsSender)
        {
            _game = game;
            _textContentManager = textContentManager;
            // Starting from ActiveIndex makes the active config's tile green when the tiles are
            // created.
            _selectedPanelIndex = CustomCheatConfig.ActiveIndex;
            Create(bottomPanelScene, spinsSender);
        }

        private void Create(SceneObject bottomPanelScene, CustomCheatSpinsSender spinsSender)
        {
            var screen = _game.GraphicsDevice.CoordinateSystem;
            // The first component of bottomPanelScene must be a SceneObject; otherwise the as-cast
            // yields null and reading Model throws.
            var bottomPanelSpriteHeight = (bottomPanelScene.Components.All[0] as SceneObject).Model.Size.Height;
            var s = screen.Right - screen.Left;
            var screenWidth = new Size(s, bottomPanelSpriteHeight);
            _panel = new ColoringSceneObject(_game, Color.White, new RectangleF(screen.Left, screen.Bottom - bottomPanelSpriteHeight, screenWidth.Width, screenWidth.Height));
            _panel.BlendState = _game.RenderSupport.BlendStatesManager.AlphaBlend;
            _panel.DrawOrder = Int32.MaxValue;
            bottomPanelScene.AddChild(_panel);

            // With a screen width of 1000, a tile is 150 wide, the spacing is 5 and each
            // navigation button is about 125 wide.
            _cheatButtonSize = new Size((int)(screenWidth.Width * 0.15f), screenWidth.Height);
            _buttonsDistance = screenWidth.Width*0.005f;
            _navigateButtonWidth = screenWidth.Width * 0.37499997f/ 3;

            // The cast truncates before the multiply: a width of 1000 gives (int)129.99999 = 129,
            // times 3 = 387, so the button group starts at x = 613.
            var panelNavigateWidth = (int)(_navigateButtonWidth + _buttonsDistance) * 3;
            var panelPositionX = _panel.Model.Size.Width - panelNavigateWidth;
            var buttonsPanel = new ColoringSceneObject(_game, Color.White, new RectangleF(panelPositionX, 0, panelNavigateWidth, screenWidth.Height));
            buttonsPanel.DrawOrder = Int32.MaxValue;
            _panel.AddChild(buttonsPanel);

            var spinsBtnPosition = new Vector2D(_buttonsDistance, 0);
            var spinsBtnSize = new RectangleF(spinsBtnPosition.X, spinsBtnPosition.Y, _navigateButtonWidth, _cheatButtonSize.Height);
            var spinsBtn = new CustomCheatConfigPanel(_game, Color.Aqua, Color.Black, spinsBtnSize, _textContentManager);
            spinsBtn.TouchUp += (o, touch, arg3) => spinsSender.Selected();
            spinsBtn.Text = "SPINS";
            buttonsPanel.AddChild(spinsBtn);

            // Each navigation button sits one spacing plus one button width to the right of the x
            // passed in. With a width of 1000, the spins, remove and add buttons land at about 5,
            // 135 and 265.
            _minusBtn = CreateNavigateButton(buttonsPanel, spinsBtn.Model.Position.X);
            _minusBtn.TouchUp += MinusBtnOnTouchUp;
            _minusBtn.Text = AppResources.Popups_title_Remove;

            var plusBtn = CreateNavigateButton(buttonsPanel, _minusBtn.Model.Position.X);
            plusBtn.TouchUp += PlusBtnOnTouchUp;
            plusBtn.Text = "ADD";

            // The scroll area fills the width to the left of the button group.
            var scrollAreaSize = new Size(screenWidth.Width - panelNavigateWidth, screenWidth.Height);
            _scroll = new ScrollArea(_game, Size.Empty)
            {
                TouchableArea = new Rectangle(scrollAreaSize)
            };
            _scroll.Model.Size = scrollAreaSize;
            _panel.AddChild(_scroll);
            _contentScroll = new SceneObject(_game);
            _scroll.AddContent(_contentScroll);
            // Tiles are created in config order, so tile index equals config index.
            for (var i = 0; i < CustomCheatConfig.AllConfigs.Count; i++)
            {
                CreateConfigPanel(i);
            }
            // This check comes after the loop because _specificConfigsCount is only complete once
            // every tile exists. For example, 2 non-layout configs and 1 layout give 3 tiles, 3 ≤
            // 3, so remove is disabled.
            if (_configPanels.Count <= _specificConfigsCount + 1)
                SetEnableButton(_minusBtn, false);

            // The spins sender receives the SPINS button, the button group and the spacing
            // truncated to int.
            spinsSender.Initiliaze(spinsBtn, buttonsPanel, (int)_buttonsDistance);
        }

        private void MinusBtnOnTouchUp(SceneObject sceneObject, Touch touch, Touch o)
        {
            // The config is removed first, so AllConfigs.Count − 1 below already reflects the
            // shorter list. The tile at the same index is then detached and disposed.
            CustomCheatConfig.RemoveConfig(_selectedPanelIndex);
            var panel = _configPanels[_selectedPanelIndex];
            _configPanels.Remove(panel);
            _contentScroll.RemoveChild(panel);
            panel.Dispose();
            // The last config becomes the selected one, whatever was selected before.
            _selectedPanelIndex = CustomCheatConfig.AllConfigs.Count-1;
            CustomCheatConfig.SetActiveConfig(_selectedPanelIndex);

            _configPanels[_selectedPanelIndex].Color = Color.Green;
            SelectPanel(_selectedPanelIndex);
            if (_configPanels.Count <= _specificConfigsCount + 1)
                SetEnableButton(_minusBtn, false);
            // Tiles are laid out again at x = (tile width + spacing) × index, which closes the
            // gap; with a width of 1000 that is 155 × i.
            for (int i = 0; i < _configPanels.Count; i++)
                _configPanels[i].Model.Position = new Vector2D((_cheatButtonSize.Width + _buttonsDistance) * i, 0);

            // The content ends at the last tile's right edge. With 3 tiles, the last sits at 310,
            // the content is 460 wide and the view scrolls to 460 − 150 − 5 = 305.
            _contentScroll.Model.Size = new Size((int)_configPanels.Last().Model.Position.X + (int)_cheatButtonSize.Width, _panel.Model.Size.Height);
            _scroll.ContentSize = _contentScroll.Model.Size;
            _scroll.ScrollTo(new Vector2D(_contentScroll.Model.Size.Width - _cheatButtonSize.Width - _buttonsDistance, 0), true);
        }

        /// <summary>
        /// For layouts this does not call SetActiveConfig; it raises Selected with
        /// _selectedPanelIndex, which each caller sets to index beforehand. It re-enables remove
        /// only when more tiles exist than the minimum.
        /// </summary>
        private void SelectPanel(int index)
        {
            if (CustomCheatConfig.AllConfigs[index].Item2 == SpinCheat.CustomSlotViewReelsLayouts)
            {
                Selected(_selectedPanelIndex);
                if (_configPanels.Count > _specificConfigsCount + 1)
                    SetEnableButton(_minusBtn, true);
            }
            else
            {
                CustomCheatConfig.SetActiveConfig(index);
                SetEnableButton(_minusBtn, false);
            }
        }

        private void PlusBtnOnTouchUp(SceneObject sceneObject, Touch touch, Touch o)
        {
            // The count before adding is used as the new config's index, which holds as long as
            // AddConfig appends at the end.
            var index = CustomCheatConfig.AllConfigs.Count;
            // The previously selected tile turns yellow before the selection moves to the new
            // tile.
            _configPanels[_selectedPanelIndex].Color = Color.Yellow;
            _selectedPanelIndex = index;
            CustomCheatConfig.AddConfig(_config, SpinCheat.CustomSlotViewReelsLayouts);
            CustomCheatConfig.SetActiveConfig(index);
            CreateConfigPanel(index);
            SelectPanel(index);
            SetEnableButton(_minusBtn, true);
            // _scrollOffset was just set by CreateConfigPanel to the new tile's x.
            _scroll.ScrollTo(_scrollOffset, true);
        }

        public void ViewReelsUpdate(List<int[]> config)
        {
            // Only a reference to the list is kept; ADD passes this same list to AddConfig.
            _config = config;
        }

        private void CreateConfigPanel(int index)
        {
            // With a width of 1000, tile 2 sits at x = 310.
            var posX = (_cheatButtonSize.Width + _buttonsDistance) * index;
            var position = new RectangleF(posX, 0, _cheatButtonSize.Width, _cheatButtonSize.Height);
            var configPanel = new CustomCheatConfigPanel(_game,
                _selectedPanelIndex == index ? Color.Green : Color.Yellow, Color.Fuchsia, position, _textContentManager);
            // The handler looks up the tile's current position with IndexOf, so it stays correct
            // after a remove shifts the tiles. It reselects only when that position differs from
            // the current selection.
            configPanel.TouchUp += (o, touch, arg3) =>
            {
                foreach (var c in _configPanels)
                    c.Color = Color.Yellow;
                configPanel.Color = Color.Green;
                var panelIndex = _configPanels.IndexOf(configPanel);
                if (panelIndex != _selectedPanelIndex)
                {
                    _selectedPanelIndex = panelIndex;
                    SelectPanel(panelIndex);
                }
            };
            _scrollOffset = new Vector2D(posX, 0);
            _contentScroll.AddChild(configPanel);
            // The content grows to this tile's right edge, which assumes tiles are created in
            // increasing index order.
            _contentScroll.Model.Size = new Size((int)posX+(int)_cheatButtonSize.Width, _panel.Model.Size.Height);
            _scroll.ContentSize = _contentScroll.Model.Size;
            _configPanels.Add(configPanel);
            // PanelUpdate runs after the tile is added so that _configPanels[index] exists; this
            // relies on index matching the tile's position in the list.
            PanelUpdate(index);
        }

        private CustomCheatConfigPanel CreateNavigateButton(SceneObject sceneParent, float positionX)
        {
            // The button is placed after the x passed in, not at it.
            var spinsBtnPosition = new Vector2D(positionX + _buttonsDistance + _navigateButtonWidth, 0);
            var spinsBtnSize = new RectangleF(spinsBtnPosition.X, spinsBtnPosition.Y, _navigateButtonWidth, _cheatButtonSize.Height);
            var button = new CustomCheatConfigPanel(_game, Color.Red, Color.Black, spinsBtnSize, _textContentManager);
            // A pressed button turns dark red and returns to its default color on release.
            button.Touch += (o, touch) => button.Color = _pressedBtnColor;
            button.TouchUp += (o, touch, arg3) => button.DefaultColor();
            sceneParent.AddChild(button);
            return button;
        }

        public void PanelUpdate(int index)
        {
            // Each inner array becomes one comma-separated line. For example, [[1,2,3],[4,5,6]]
            // gives "1,2,3\r\n4,5,6", because Trim drops the trailing newline.
            if (CustomCheatConfig.AllConfigs[index].Item2 == SpinCheat.CustomSlotViewReelsLayouts)
            {
                var builder = new StringBuilder();
                var reels = CustomCheatConfig.AllConfigs[index].Item1;
                for (var j = 0; j < reels.Count; j++)
                {
                    for (var i = 0; i < reels[j].Length; i++)
                    {
                        builder.Append(reels[j][i]);
                        if (i + 1 != reels[j].Length) builder.Append(",");
                    }
                    builder.Append("\r\n");
                }
                _configPanels[index].Text = builder.ToString().Trim();
            }
            else
            {
                // Configs that are not layouts show their Item3 label and are counted toward the
                // minimum that keeps remove disabled.
                _specificConfigsCount++;
                _configPanels[index].Text = CustomCheatConfig.AllConfigs[index].Item3;
            }
        }

        public bool Enable
        {
            set
            {
                // Active and Visible switch together, so a hidden panel also stops being active.
                _panel.Active = value;
                _panel.Visible = value;
            } 
        }

        private void SetEnableButton(ColoringSceneObject button, bool enable)
        {
            // A disabled button stops taking touches and shows the grey-brown color; enabling it
            // restores the default color.
            button.IsTouchable = enable;
            if (enable)
            {
                button.DefaultColor();
            }
            else
            {
                button.Color = _disabledBtnColor;
            }
        }
    }
}
