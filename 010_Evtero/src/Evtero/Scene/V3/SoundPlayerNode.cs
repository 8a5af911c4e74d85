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

        public AbstractPlayer Player { get; set; }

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
