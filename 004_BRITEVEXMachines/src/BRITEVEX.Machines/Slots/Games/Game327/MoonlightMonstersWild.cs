/*
 * Builds a wild symbol from two children: a texture drawn from a render target and a static sprite
 * copied from a source sprite. The internal methods choose which child is shown by setting its
 * Active and Visible flags. The object starts with both children off.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class MoonlightMonstersWildObject : SceneObject
    {
        protected TextureSceneObject Texture;
        protected SpriteSceneObject Sprite;

        internal MoonlightMonstersWildObject(Game game, IContentManager manager, int index, Vector2D position, RenderTargetSceneObject rt, SpriteSceneObject sourceSprite) : base(game, manager)
        {
            Model.Position = position;
            // DrawOrder 1 for the texture and 2 for the sprite puts the sprite on top when both
            // are on.
            Texture = new TextureSceneObject(game, null) { DrawOrder = 1 };
            // Negating the render target's position aligns the texture's content with this
            // object's position.
            Texture.Model.Origin = rt.CoordinateSystem.Position() * -1;
            Sprite = new SpriteSceneObject(game, manager, sourceSprite.SpriteName) { DrawOrder = 2 }; ;
            Sprite.Model.Origin = sourceSprite.Model.Origin;
            Texture[0] = rt;
            AddChild(Texture); 
            AddChild(Sprite);
            ToDefault();
        }

        internal void ShowAnim()
        {
            ChangeObjectState(Sprite, false);
            ChangeObjectState(Texture, true);
        }

        internal void ToStatic()
        {
            ChangeObjectState(Sprite, true);
            ChangeObjectState(Texture, false);
        }

        internal void Hide()
        {
            ChangeObjectState(Texture, true);
            ChangeObjectState(Sprite, false);
        }

        internal void ToDefault()
        {
            ChangeObjectState(Texture, false);
            ChangeObjectState(Sprite, false);
        }

        internal void ChangeObjectState(SceneObject o, bool active)
        {
            // Sets both flags to the same value, so a child is either fully on or fully off.
            o.Active = o.Visible = active;
        }
    }
}
