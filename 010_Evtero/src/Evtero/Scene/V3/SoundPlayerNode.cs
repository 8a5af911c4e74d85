using System.Runtime.CompilerServices;
using Evtero.AudioPlayers;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A node of the art that plays a sound through its player: Play, Pause and Stop go to the player, and the
    /// player is stopped when the node is deinitialized. Where V3 takes an older BaseSoundSceneObject, the one node
    /// standing for it plays, pauses and stops that object and initializes, deinitializes and disposes it with itself.
    /// </summary>
    public class SoundPlayerNode : AbstractNode
    {
        public SoundPlayerNode(Game game) : base(game)
        {
        }

        private static readonly ConditionalWeakTable<BaseSoundSceneObject, SoundPlayerNode> SceneSoundNodes = new ConditionalWeakTable<BaseSoundSceneObject, SoundPlayerNode>();

        private AbstractPlayer _player;
        private BaseSoundSceneObject _sceneSound;
        internal SoundPlayerNodeSceneObject Host;

        public AbstractPlayer Player
        {
            get { return _sceneSound != null ? _sceneSound.Player : _player; }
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

        /// <summary>An older sound scene object taken as a V3 sound node: the one node standing for it (a host gives back its node).</summary>
        public static implicit operator SoundPlayerNode(BaseSoundSceneObject sound)
        {
            if (sound == null)
                return null;
            var host = sound as SoundPlayerNodeSceneObject;
            if (host != null)
                return host.Node;
            return SceneSoundNodes.GetValue(sound, s => new SoundPlayerNode(s.Game) { Id = s.Id, _sceneSound = s });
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

        /// <summary>Starts the sound; true when it plays now (false without a player or once it is disposed).</summary>
        public bool Play()
        {
            if (_sceneSound != null)
                _sceneSound.Play();
            else if (Player != null)
                Player.Play();
            return State == PlayerState.Playing;
        }

        public void Pause()
        {
            if (Player != null)
                Player.Pause();
        }

        public void Stop()
        {
            if (_sceneSound != null)
                _sceneSound.Stop();
            else if (Player != null)
                Player.Stop();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (_sceneSound != null)
                _sceneSound.Initialize();
        }

        protected override void OnDeinitialize()
        {
            Stop();
            if (_sceneSound != null)
                _sceneSound.Deinitialize();
            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _sceneSound != null)
            {
                SceneSoundNodes.Remove(_sceneSound);
                _sceneSound.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
