/*
 * A clickable grid cell that shows an icon index as text. When the icon model returns a sprite for
 * that index, the cell adds it to a shared IconsSceneObject's draw list at the cell's position.
 * The sprite is added only once SetPosition runs, and clicks are forwarded as Selected with the
 * cell itself.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    public struct PositionInReels
    {
        public readonly int Column;

        public readonly int Row;

        public PositionInReels(int column, int row)
        {
            this.Column = column;
            this.Row = row;
        }
    }

    internal class CustomCheatIcon : Button
    {
        private int _index = -1;
        private readonly IIconModel _iconModel;
        private PositionInReels _positionInReels;
        private readonly ReelsEngine.ReelsSceneObjects.IconsSceneObject _iconsSceneObject;
        private readonly TextSceneObject _txtSceneObject;
        private ReelsEngine.IconsInfo _iconInfo;

        /// <summary>
        /// Starts with an empty handler, so ButtonOnClicked can raise it with no subscriber.
        /// </summary>
        public event Action<CustomCheatIcon> Selected = icon => { };

        public PositionInReels PositionInReels { get { return _positionInReels; } }

        public int IconIndex { get { return _index; } }

        /// <summary>
        /// Set to true when any sprite is found and not reset afterwards.
        /// </summary>
        public bool IsSpritePresent { get; private set; }

        public CustomCheatIcon(int iconIndex,
                               Game game,
                               IIconModel iconModel,
                               TextSceneObject txtSceneObject,
                               ReelsEngine.ReelsSceneObjects.IconsSceneObject iconsSceneObject)
            :base(game)
        {
            this._index = iconIndex;
            this._iconModel = iconModel;
            this._iconsSceneObject = iconsSceneObject;

            AddChild(txtSceneObject);
            this._txtSceneObject = txtSceneObject;
            this._txtSceneObject.Text = iconIndex.ToString();
            Clicked += ButtonOnClicked;
        }

        /// <summary>
        /// The cell is one step wide and one step high and sits at column and row multiples of the
        /// step. With steps of 200 by 150, column 2 row 1 lands at (400, 150).
        /// </summary>
        public void SetPosition(int stepX, int stepY, int column, int row)
        {
            this._positionInReels = new PositionInReels(column, row);
            this.TouchableArea = new Rectangle(0, 0, stepX, stepY);
            Model.Size = new Size(stepX, stepY);
            IsTouchable = true;
            Model.Position = new Vector2D(column * stepX, row * stepY);
            AddIconSprite(_index);
        }

        /// <summary>
        /// The same index is a no-op. Otherwise the text and sprite are swapped, and an index with
        /// no sprite leaves the cell showing only its number.
        /// </summary>
        public void ChangeIconIndex(int newIndex)
        {
            if (newIndex == _index)
            {
                return;
            }

            this._index = newIndex;
            this._txtSceneObject.Text = newIndex.ToString();

            RemoveIconSprite();
            AddIconSprite(newIndex);
        }

        private void ButtonOnClicked()
        {
            Selected(this);
        }

        private void AddIconSprite(int iconId)
        {
            // Returns early on null, so the cell keeps only its text and _iconInfo keeps whatever
            // it held before.
            var sceneObject = _iconModel.Icon(0, iconId, false);
            if (sceneObject == null)
            {
                return;
            }

            IsSpritePresent = true;

            this._iconInfo = new ReelsEngine.IconsInfo
            {
                Icon = sceneObject,
                Position = this.Model.Position
            };

            this._iconsSceneObject.DrawableIcons.Add(_iconInfo);
        }

        private void RemoveIconSprite()
        {
            if (this._iconsSceneObject.DrawableIcons.Contains(this._iconInfo))
            {
                this._iconsSceneObject.DrawableIcons.Remove(this._iconInfo);
            }
        }
    }
}
