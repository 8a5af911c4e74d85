/*
 * Sprite that draws the current Frame of its SpriteFrameSheet through a batch drawer, positioned
 * either by angle and scale or by a full transform matrix; each Draw returns a bool.
 */
namespace Evtero.Graphics
{
    public interface ISprite
    {
        SpriteFrameSheet SpriteFrameSheet
        {
            get;
            set;
        }

        int Frame
        {
            get;
            set;
        }

        bool Draw(Vector2D position, Vector2D origin, float angle, Vector2D scale, Color color, Size size, ISpriteBatchDrawer spriteBatch);

        bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, ISpriteBatchDrawer spriteBatch);
    }
}
