using Evtero.AudioPlayers;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A node of the art that plays a sound through its player: Play, Pause and Stop go to the player, and the
    /// player is stopped when the node is deinitialized.
    /// </summary>
    public class SoundPlayerNode : AbstractNode
    {
        public SoundPlayerNode(Game game) : base(game)
        {
        }

        private AbstractPlayer _player;
        internal SoundPlayerNodeSceneObject Host;

        public AbstractPlayer Player
        {
            get { return _player; }
            set
            {
                _player = value;
                if (Host != null)
                    Host.TakeNodePlayer();
            }
        }

        /// <summary>The node where the older generation takes a sound scene object: its one host.</summary>
        public static implicit operator BaseSoundSceneObject(SoundPlayerNode node)
        {
            if (node == null)
                return null;
            return node.Host ?? (node.Host = new SoundPlayerNodeSceneObject(node));
        }

        /// <summary>As a scene object, the node is its sound host (the same one as above).</summary>
        public static implicit operator SceneObject(SoundPlayerNode node)
        {
            return (BaseSoundSceneObject)node;
        }

        public PlayerState State
        {
            get { return Player != null ? Player.State : PlayerState.Stopped; }
        }

        public void Play()
        {
            if (Player != null)
                Player.Play();
        }

        public void Pause()
        {
            if (Player != null)
                Player.Pause();
        }

        public void Stop()
        {
            if (Player != null)
                Player.Stop();
        }

        protected override void OnDeinitialize()
        {
            Stop();
            base.OnDeinitialize();
        }
    }
}
