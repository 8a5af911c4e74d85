/*
 * Provides wraparound stepping over linked-list nodes. Also defines a lobby banner indicator view
 * whose single child is switched on and off by posting named events to the child's state machine.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.BannerInLobby.View
{
    public static class LinkedListCircularExtensions
    {
        /// <summary>
        /// Past the last node this wraps to the first; in a one-node list it returns the node
        /// itself.
        /// </summary>
        public static LinkedListNode<T> NextOrFirst<T>(this LinkedListNode<T> current)
        {
            return current.Next ?? current.List.First;
        }

        /// <summary>
        /// Mirror of NextOrFirst: before the first node this wraps to the last.
        /// </summary>
        public static LinkedListNode<T> PreviousOrLast<T>(this LinkedListNode<T> current)
        {
            return current.Previous ?? current.List.Last;
        }
    }

    [SceneResource("Lobby/sceneBannerIndicator.object", ScreenConstructor.Size480x320)]
    public class LobbyBannerIndicator : UIControl
    {
        #region Children Properties

        protected SceneObject _indicator;

        #endregion

        public LobbyBannerIndicator(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            
        }


        public void Indicator_ShowOn()
        {
            _indicator.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOn"));
            
        }

        public void Indicator_ShowOff()
        {
            _indicator.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOff"));
            
        }
        /// <summary>
        /// _indicator is assigned only here, so ShowOn and ShowOff need this to have run first.
        /// </summary>
        protected override void InitializeComponents()
		{
			_indicator = _sceneObject.FindById<SceneObject>("Indicator");
            
			base.InitializeComponents();
		}
    }
}
