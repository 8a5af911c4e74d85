/*
 * Base for free-spin popups whose scene root is driven by a state machine of named states. Callers
 * chain WithSpinsWin and ShowPopup after creation. Subclasses end the popup through HidePopup,
 * which plays the hide state if there is one. It then calls OnDone, which resets the root to
 * default and closes with the given result. Disposing with disposing set also unloads the content
 * hierarchy the popup was loaded with.
 */
using System;
using System.Collections.Generic;
using Core;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal abstract class FreeSpinsPopupBase : PopupV3<SharingPopupResult>
    {
        /// <summary>
        /// Scene root cast to ControlNode so its state machine can be driven; the cast throws if
        /// the root is not a ControlNode.
        /// </summary>
        protected readonly ControlNode RootControlNode;
        /// <summary>
        /// Every node with id txt_freeSpins, so a scene with several copies of the count shows the
        /// same text in each.
        /// </summary>
        private readonly List<BitmapTextNode> _freespinTexts;

        protected FreeSpinsPopupBase(ContainerNode node, IHierarchicContentManager contentManager)
                : base(node, contentManager)
        {
            RootControlNode = (ControlNode)_sceneObject;
            _freespinTexts = _sceneObject.FindAllById<BitmapTextNode>("txt_freeSpins");
        }

        public FreeSpinsPopupBase ShowPopup()
        {
            // A scene without a show state gets no event and stays in its current state; the popup
            // is still returned for chaining.
            if (RootControlNode.StateMachine.FindStateById<Evtero.Fsm.BaseState>("show") != null)
            {
                RootControlNode.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("show"));
            }

            return this;
        }

        public FreeSpinsPopupBase WithSpinsWin(string spinsWin)
        {
            _freespinTexts.ChangeText(spinsWin);
            return this;
        }

        public FreeSpinsPopupBase WithChangeStateNode(string nodeId, string stateId)
        {
            _sceneObject.BfSearch<ControlNode>(nodeId).StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>(stateId));
            return this;
        }

        protected void OnDone(SharingPopupResult result)
        {
            // The root goes back to its default state before the popup closes.
            RootControlNode.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("default"));
            DoClose(result);
        }

        protected void HidePopup(SharingPopupResult result)
        {
            // Without a state machine or a hide state there is nothing to wait for, so the popup
            // closes at once.
            if (RootControlNode.StateMachine == null)
            {
                OnDone(result);
                return;
            }

            var hideState = RootControlNode.StateMachine.FindStateById<Evtero.Fsm.BaseState>("hide");
            if (hideState == null)
            {
                OnDone(result);
                return;
            }

            // Declared before it is assigned so the lambda can refer to itself and detach after
            // one run; otherwise a later pass through the hide state would close the popup again.
            Action stateDone = null;
            stateDone = () =>
                {
                    hideState.EnterAction.Done -= stateDone;
                    OnDone(result);
                };

            hideState.EnterAction.Done += stateDone;
            RootControlNode.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("hide"));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                ContentManager.UnloadHierarchy();
            }
        }
    }
}
