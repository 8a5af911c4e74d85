/*
 * Resolves one sound node from the scene's sound tree by SoundId and ties its playback to the
 * component's lifecycle. OnInitialize looks the node up once and keeps it in BackgroundSound.
 * OnStart attaches that node to GameEnvironment.TickableObject and plays it, and OnStop stops it
 * and detaches it. While the component runs, events with the ids "PauseBackgroundSound" and
 * "ResumeBackgroundSound" pause and resume the same player, so SoundId has to be set before
 * initialization.
 */
namespace BRITEVEX.Machines.Slots.Games.Common
{
    using System.Linq;
    using Evtero.Components.Extensions.Nodes;
    using Evtero.Scene.V3;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra;
    using BRITEVEX.SlotEventDispatcher;
    using Core.Controllers.Infra.Events;

    public class BackgroundSoundComponent : SlotComponentBase
    {
        #region Fields

        protected SoundPlayerNode BackgroundSound;

        #endregion

        #region Public Properties

        /// <summary>
        /// Set from outside but readable only by this class and subclasses; it is read once, when
        /// OnInitialize resolves the node.
        /// </summary>
        public string SoundId { protected get; set; }

        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.SetBackgroundSound();
        }

        protected override bool HandleEvent(IEvent e)
        {
          // Every SimpleEventWithId returns false here without reaching base.HandleEvent,
          // including ids other than the two handled below.
          var simpleEvent = e as SimpleEventWithId;
          if (simpleEvent != null)
          {
            if (simpleEvent.Id.Equals("PauseBackgroundSound"))
            {
              PauseBackgroundSound();
            }
            else if (simpleEvent.Id.Equals("ResumeBackgroundSound"))
            {
              ResumeBackgroundSound();
            }
            return false;
          }
          return base.HandleEvent(e);
        }

        protected override void OnStart()
        {
            base.OnStart();
            this.StartBackgroundSound();
        }

        protected override void OnStop()
        {
            this.StopBackgroundSound();
            base.OnStop();
        }

        protected virtual SoundPlayerNode GetBackgroundSound(AbstractNode sounds)
        {
            var obj = sounds.BfSearch(this.SoundId);
            // If the found node is not itself a SoundPlayerNode, the first SoundPlayerNode found
            // beneath it is used; if there is none, the result is null.
            var sound = obj as SoundPlayerNode ?? obj.FindByType<SoundPlayerNode>().FirstOrDefault();
            return sound;
        }

        protected virtual void SetBackgroundSound()
        {
            this.BackgroundSound = this.GetBackgroundSound(SceneObjectNode.AsNode(GameEnvironment.Sounds));
        }

        protected void PauseBackgroundSound()
        {
            this.BackgroundSound.Player.Pause();
        }

        protected void ResumeBackgroundSound()
        {
            this.BackgroundSound.Player.Resume();
        }

        protected void StartBackgroundSound()
        {
            // Attaching before Play and detaching after Stop keeps the node in the tickable tree
            // only while it is playing.
            GameEnvironment.TickableObject.AddChild(this.BackgroundSound);
            this.BackgroundSound.Player.Play();
        }

        protected void StopBackgroundSound()
        {
            this.BackgroundSound.Player.Stop();
            GameEnvironment.TickableObject.RemoveChild(this.BackgroundSound);
        }

        #endregion
    }
}
