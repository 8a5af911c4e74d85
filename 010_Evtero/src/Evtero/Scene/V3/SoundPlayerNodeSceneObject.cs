/*
 * Scene-object half of the node/host pairing: a BaseSoundSceneObject whose player and lifecycle
 * follow a SoundPlayerNode. It copies the node's player, volume and loop when it is created and
 * whenever the node's player changes. When the base class asks for a player, it returns the node's
 * player. Initialize, Deinitialize and Dispose are forwarded to the node.
 */
using Evtero.AudioPlayers;

namespace Evtero.Scene.V3
{
    public class SoundPlayerNodeSceneObject : BaseSoundSceneObject
    {
        internal SoundPlayerNodeSceneObject(SoundPlayerNode node) : base(node.Game, null, ComponentLifeMode.Scene)
        {
            Node = node;
            Id = node.Id;
            TakeNodePlayer();
        }

        public SoundPlayerNode Node { get; private set; }

        internal void TakeNodePlayer()
        {
            var player = Node.Player;
            if (player != null)
            {
                // Copied only when a player exists; with a null player the previous volume and
                // loop settings stay as they were.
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
            // Takes the node's player again after teardown, so the host is ready for the next
            // Initialize.
            TakeNodePlayer();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unlinks the node from this host before disposing it.
                Node.Host = null;
                Node.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
