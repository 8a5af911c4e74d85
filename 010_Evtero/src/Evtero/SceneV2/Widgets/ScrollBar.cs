/*
 * Draws a scroll-bar thumb sprite whose length and offset follow scrolled content along one
 * direction. UpdateScrollBarParams sizes the thumb from the viewport-to-content ratio. It also
 * stores the travel distance and a factor that maps a content offset to a thumb offset.
 * UpdatePosition applies that factor to each content position and clamps the result to the track,
 * which starts at the position captured in Initialize. The sprite frame sheet is acquired in the
 * constructor and released on dispose.
 */
using System;
using Evtero.Graphics;

namespace Evtero.SceneV2.Widgets
{
    public class ScrollBar : AbstractScrollBar
    {
        #region Properties

        public static int MinimalBarSize = 10;

        private readonly ISprite _sprite;
        private readonly SpriteFrameSheet _spriteFrameSheet;
        private float _factor;
        private float _distance;
        private float _margin;

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="game">Игра.</param>
        /// <param name="spriteFrameSheet">Спрайт-фрейм-шит.</param>
        /// <param name="sprite">Спрайт части.</param>
        /// <param name="direction">Направление.</param>
        public ScrollBar(Game game, SpriteFrameSheet spriteFrameSheet, ISprite sprite, Direction direction)
            : base(game, direction)
        {
            _spriteFrameSheet = spriteFrameSheet;
            // Paired with the Release in Dispose, so each bar holds one reference to the sheet for
            // as long as it lives.
            _spriteFrameSheet.AddReference();

            _sprite = sprite;
            _sprite.SpriteFrameSheet = _spriteFrameSheet;

            Model.Size = new Size(MinimalBarSize, MinimalBarSize);
        }

        /// <summary>
        /// Переопределяет функцию инициализации.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Remembered as the track origin, which UpdatePosition measures from and clamps to, so
            // the model must already be placed when Initialize runs.
            _startPos = Model.Position;
        }

        private Vector2D _startPos;

        /// <summary>
        /// Ммаргин.
        /// </summary>
        public float Margin
        {
            get { return _margin; }
            set
            {
                _margin = value;
                Update();
            }
        }

        #region AbstractScrollBar members

        protected override void UpdateScrollBarParams(Size scrollSliderSize, Size contentSize, Size viewPortSize)
        {
            bool isHorizontal = Direction == Direction.Horizontal;
            int scrollBarSize = isHorizontal ? scrollSliderSize.Width : scrollSliderSize.Height;
            int contentLenght = isHorizontal ? contentSize.Width : contentSize.Height;
            int viewPortLenght = isHorizontal ? viewPortSize.Width : viewPortSize.Height;

            // Thumb length is the visible fraction of the track, never below MinimalBarSize:
            // viewport 200, content 800 and track 100 give 200/800*100 = 25.
            float partSize = Math.Max(MinimalBarSize, (float)viewPortLenght / contentLenght * scrollBarSize);

            _distance = scrollBarSize - Margin - partSize;
            // Continuing that example with Margin 5, distance is 100 - 5 - 25 = 70 and factor is
            // 70 / (800 - 200), about 0.117 thumb units per content unit.
            _factor = _distance/(contentLenght - viewPortLenght);
            Model.size = isHorizontal ? new Size((int) partSize, Model.size.Height) : new Size(Model.size.Width, (int) partSize);
        }

        public override void UpdatePosition(Vector2D contentPosition)
        {
            bool isHorizontal = Direction == Direction.Horizontal;

            // Content position grows negative as it scrolls, so the sign is flipped: a content X
            // of -300 puts the thumb about 35 past the start, inside the clamped 0..70 track.
            float x = isHorizontal ? -contentPosition.X * _factor + _startPos.X : Model.Position.X;
            float y = isHorizontal ? Model.Position.Y : -contentPosition.Y * _factor + _startPos.Y;

            if (isHorizontal)
                x = MathHelper.Clamp(x, _startPos.X, _startPos.X + _distance);
            else
                y = MathHelper.Clamp(y, _startPos.Y, _startPos.Y + _distance);

            Model.Position = new Vector2D(x, y);
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            return _sprite.Draw(
                Model.worldPosition,
                Model.origin,
                Model.worldTransform,
                Model.worldColor,
                Model.size,
                manager);
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _spriteFrameSheet.Release();
        }

        #endregion
    }
}
