/*
 * Wraps the coin-collect indication scene. PlayCoinsAnimation starts the money sound and the money
 * animation together, while the other methods each post a single event to one of the two nodes.
 */
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using Evtero.Ext;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.SlotoClub.UI {
    [SceneResource("Coins/Indication/sceneCoinsIndicationSlotoclubTimeToCollect@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class SlotoClubCoinsAnimation : UIControlV3
    {
        public ControlNode _money;
        public ControlNode _sound_money;

        public SlotoClubCoinsAnimation(ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        /// <summary>
        /// The sound event is posted without waiting. The returned task comes from posting on to
        /// the money node, so awaiting it waits only on that post.
        /// </summary>
        public Task PlayCoinsAnimation()
        {
            Sound_money_Play();
            return _money.PostStateMachineEventAsync("on");
        }

        public void Money_Off()
        {
            _money.PostStateMachineEvent("off");
        }

        public void Money_On()
        {
            _money.PostStateMachineEvent("on");
        }

        public void Sound_money_Off()
        {
            _sound_money.PostStateMachineEvent("off");
        }

        public void Sound_money_Play()
        {
            _sound_money.PostStateMachineEvent("play");
        }

        /// <summary>
        /// Both nodes are looked up from the scene root before the base initialization runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _money = _sceneObject.FindById<ControlNode>("money");
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");

            base.InitializeComponents();
        }
    }
}
