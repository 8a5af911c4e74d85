/*
 * A wild variant that shifts both the animated texture and the static sprite by the same extra
 * offset.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class BatSceneObject : MoonlightMonstersWildObject
    {
        internal BatSceneObject(Game game, IContentManager manager, int index, Vector2D position, Vector2D offset, RenderTargetSceneObject rt, SpriteSceneObject sourceSprite) : base(game, manager, index, position, rt, sourceSprite)
        {
            // The offset is subtracted from the origin and added to the position, which keeps the
            // two layers aligned after the shift.
            Texture.Model.Origin -= offset;
            Sprite.Model.Position = sourceSprite.Model.Position + offset;
        }
    }
}
