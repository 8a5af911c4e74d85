/*
 * Lets a sound be handled either as a scene node or as a BaseSoundSceneObject, with implicit
 * conversions both ways. A node converted to a scene object gets one SoundPlayerNodeSceneObject
 * host, created on first use and kept in Host. An existing scene sound converted to a node gets a
 * wrapper node, cached per sound so repeated conversions return the same node. A wrapper node
 * forwards Play, Stop, initialization and disposal to its wrapped sound and reads that sound's
 * player. A plain node drives its own _player.
 */
using System.Runtime.CompilerServices;
using Evtero.AudioPlayers;

namespace Evtero.Scene.V3
{
    public class SoundPlayerNode : AbstractNode
    {
        public SoundPlayerNode(Game game) : base(game)
        {
        }

        /// <summary>
        /// Keyed weakly by the sound, so each wrapper node lives only as long as its sound and each
        /// sound maps to one node.
        /// </summary>
        private static readonly ConditionalWeakTable<BaseSoundSceneObject, SoundPlayerNode> SceneSoundNodes = new ConditionalWeakTable<BaseSoundSceneObject, SoundPlayerNode>();

        private AbstractPlayer _player;
        private BaseSoundSceneObject _sceneSound;
        internal SoundPlayerNodeSceneObject Host;

        public AbstractPlayer Player
        {
            // A wrapped scene sound's player takes priority, so a value assigned through the
            // setter is stored but not returned while _sceneSound is set.
            get { return _sceneSound != null ? _sceneSound.Player : _player; }
            set
            {
                _player = value;
                // Pushes the new player and its volume and loop settings into the paired host, if
                // one exists.
                if (Host != null)
                    Host.TakeNodePlayer();
            }
        }

        public static implicit operator BaseSoundSceneObject(SoundPlayerNode node)
        {
            if (node == null)
                return null;
            // Only the first conversion creates the host; later conversions reuse it, so a node
            // and its host stay paired one to one.
            return node.Host ?? (node.Host = new SoundPlayerNodeSceneObject(node));
        }

        public static implicit operator SoundPlayerNode(BaseSoundSceneObject sound)
        {
            if (sound == null)
                return null;
            // Converting a host back returns its own node instead of wrapping it again, so a round
            // trip gives the original node.
            var host = sound as SoundPlayerNodeSceneObject;
            if (host != null)
                return host.Node;
            // GetValue builds the wrapper only on the first lookup for this sound, copying the
            // sound's Id and storing the sound as _sceneSound.
            return SceneSoundNodes.GetValue(sound, s => new SoundPlayerNode(s.Game) { Id = s.Id, _sceneSound = s });
        }

        public static implicit operator SceneObject(SoundPlayerNode node)
        {
            return (BaseSoundSceneObject)node;
        }

        public PlayerState State
        {
            get { return Player != null ? Player.State : PlayerState.Stopped; }
        }

        public bool Play()
        {
            if (_sceneSound != null)
                _sceneSound.Play();
            else if (Player != null)
                Player.Play();
            // True only if the player reports Playing right after the call; with no player State
            // is Stopped, so the result is false.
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
            // Playback is stopped before the wrapped sound is deinitialized and before the base
            // teardown runs.
            Stop();
            if (_sceneSound != null)
                _sceneSound.Deinitialize();
            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _sceneSound != null)
            {
                // Removes the cache entry before disposing the wrapped sound, so this node no
                // longer answers for it.
                SceneSoundNodes.Remove(_sceneSound);
                _sceneSound.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
