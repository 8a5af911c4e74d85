/*
 * Plays a short sound: CreatePlayer loads the named SoundResource through the content manager and
 * wraps it in a SoundPlayer. The life mode defaults to Scene.
 */
using Evtero.AudioPlayers;
using Evtero.Audio;

namespace Evtero.Scene
{
    public class SoundEffectSceneObject : BaseSoundSceneObject
    {
        public SoundEffectSceneObject(Game game, Content.IContentManager contentManager, ComponentLifeMode mode = ComponentLifeMode.Scene)
            : base(game, contentManager, mode)
        {
        }

        public new SoundPlayer SoundPlayer
        {
            // Null whenever Player is null or is not a SoundPlayer.
            get { return Player as SoundPlayer; }
        }

        protected override AbstractPlayer CreatePlayer(string soundName)
        {
            return new SoundPlayer(Game.Platform, ContentManager.Load<SoundResource>(soundName, null));
        }
    }
}
