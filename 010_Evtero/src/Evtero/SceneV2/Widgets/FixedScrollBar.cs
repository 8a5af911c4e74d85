/*
 * Scroll bar whose thumb moves along a fixed track that starts where the bar sat at
 * initialization. UpdateScrollBarParams works out the track length and the ratio of thumb travel
 * to content overflow along the bar's direction. UpdatePosition maps the content offset through
 * that ratio and clamps the thumb to the track.
 */
using System;
using Evtero.Graphics;

namespace Evtero.SceneV2.Widgets
{
    public class FixedScrollBar : ScrollBar
    {
        private Vector2D _startPos;
        private float _factor;
        private float _distance;

        public FixedScrollBar(Game game, SpriteFrameSheet spriteFrameSheet, ISprite sprite, Direction direction)
            : base(game, spriteFrameSheet, sprite, direction)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // The start is captured after base initialization. UpdatePosition measures everything
            // from it, so it must be set before positions are updated.
            _startPos = Model.Position;
        }

        protected override void UpdateScrollBarParams(Size scrollSliderSize, Size contentSize, Size viewPortSize)
        {
            bool isHorizontal = Direction == Direction.Horizontal;
            int scrollBarSize = isHorizontal ? scrollSliderSize.Width : scrollSliderSize.Height;
            int contentLength = isHorizontal ? contentSize.Width : contentSize.Height;
            int viewPortLength = isHorizontal ? viewPortSize.Width : viewPortSize.Height;
            float partSize = isHorizontal ? Model.size.Width : Model.size.Height;

            // For example, a bar of 200 with margin 10 and thumb 40 gives a distance of 150.
            _distance = Math.Max(0f, scrollBarSize - Margin - partSize);
            // With content 1000 and viewport 400 the factor is 150 / 600 = 0.25. Content that fits
            // the viewport gives 0, which keeps the thumb at its start.
            _factor = contentLength > viewPortLength ? _distance / (contentLength - viewPortLength) : 0f;
        }

        public override void UpdatePosition(Vector2D contentPosition)
        {
            bool isHorizontal = Direction == Direction.Horizontal;

            // The content offset is negated. With factor 0.25, an offset of -300 puts the thumb 75
            // past its start. The cross axis keeps its current position.
            float x = isHorizontal ? -contentPosition.X * _factor + _startPos.X : Model.Position.X;
            float y = isHorizontal ? Model.Position.Y : -contentPosition.Y * _factor + _startPos.Y;

            // Clamping keeps overscroll from pushing the thumb outside [start, start + distance].
            if (isHorizontal)
                x = MathHelper.Clamp(x, _startPos.X, _startPos.X + _distance);
            else
                y = MathHelper.Clamp(y, _startPos.Y, _startPos.Y + _distance);

            Model.Position = new Vector2D(x, y);
        }
    }
}
