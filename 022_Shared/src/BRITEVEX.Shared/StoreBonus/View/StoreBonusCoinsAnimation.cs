/*
 * Plays a coin-reward effect for the store-bonus panel. It can load from either of two scene
 * files. PlayCoinsAnimation sends "on" to the money node and "play" to the sound node, which
 * together start the visual and the audio. The Off helpers send "off" to the same two nodes.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.StoreBonus.View
{
    [MultiSceneResource(SceneVersion.V3,
        new string[] {
            "StoreBonus/sceneCoinsIndication@.object",
            "StoreBonus/sceneCoinsIndicationFacelift@.object"}
            )]
    [SceneResource("StoreBonus/sceneCoinsIndication@.object", ScreenConstructor.NodeAndContentManager, SceneVersion.V3)]
    public class StoreBonusCoinsAnimation : UIControlV3, StoreBonusButtonArea.ICoinsAnimation
    {
        public ControlNode _money;
        public ControlNode _sound_money;

        public StoreBonusCoinsAnimation(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
        }

        // This is the hook that StoreBonusButtonArea calls between opening its button and fading
        // out.
        public void PlayCoinsAnimation()
        {
            Money_On();
            Sound_money_Play();
        }

        public void Money_Off() => _money.StateMachine.SendEvent(new ParamEvent<string>(
           @"off"));

        public void Money_On() => _money.StateMachine.SendEvent(new ParamEvent<string>(
           @"on"));

        public void Sound_money_Off() => _sound_money.StateMachine.SendEvent(new ParamEvent<string>(
           @"off"));

        public void Sound_money_Play() => _sound_money.StateMachine.SendEvent(new ParamEvent<string>(
           @"play"));

        protected override void InitializeComponents()
        {
            // Both nodes are looked up at the scene root, not under a child container.
            _money = _sceneObject.FindById<ControlNode>("money");
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");

            base.InitializeComponents();
        }
    }
}
