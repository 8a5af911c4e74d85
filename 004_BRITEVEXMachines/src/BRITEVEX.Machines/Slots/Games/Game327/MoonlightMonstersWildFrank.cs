/*
 * A wild variant that draws in the order of its index.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class FrankWildSceneObject : MoonlightMonstersWildObject
    {
        internal FrankWildSceneObject(Game game, IContentManager manager, int index, Vector2D position, RenderTargetSceneObject rt, SpriteSceneObject sourceSprite) : base(game, manager, index, position, rt, sourceSprite)
        {
            // A wild created with a higher index draws above one with a lower index.
            DrawOrder = index;
        }
    }
}
