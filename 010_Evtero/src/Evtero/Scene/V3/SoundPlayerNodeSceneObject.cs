using Evtero.AudioPlayers;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// Hosts a V3 <see cref="SoundPlayerNode"/> where the older generation takes a <see cref="BaseSoundSceneObject"/>
    /// (the sound actions, the older scene trees): Play, Stop and the frame pulse's pause/resume act on the node's player,
    /// which keeps its own volume and looping; the node is initialized, deinitialized and disposed with this object. The
    /// player stays the node's: it is stopped, not disposed, when this object is deinitialized. A node has one such host.
    /// </summary>
    public class SoundPlayerNodeSceneObject : BaseSoundSceneObject
    {
        internal SoundPlayerNodeSceneObject(SoundPlayerNode node) : base(node.Game, null, ComponentLifeMode.Scene)
        {
            Node = node;
            Id = node.Id;
            TakeNodePlayer();
        }

        public SoundPlayerNode Node { get; private set; }

        /// <summary>Plays through the node's player (the art may give the node its player after this host was made).</summary>
        internal void TakeNodePlayer()
        {
            var player = Node.Player;
            if (player != null)
            {
                SoundModel.Volume = player.Volume;
                Loop = player.Looping;
            }
            Player = player;
        }

        protected override AbstractPlayer CreatePlayer(string soundName)
        {
            return Node.Player;
        }

        public override void Initialize()
        {
            base.Initialize();
            Node.Initialize();
        }

        public override void Deinitialize()
        {
            if (IsInitialized)
            {
                Stop();
                Player = null;
            }
            base.Deinitialize();
            Node.Deinitialize();
            TakeNodePlayer();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Node.Host = null;
                Node.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
