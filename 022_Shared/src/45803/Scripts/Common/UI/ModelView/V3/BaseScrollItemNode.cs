/*
 * Base for scroll-list items backed by a scene node. AddOwnership and RemoveOwnership register
 * disposables with the game's dispose collector, using this item as the owner. Dispose first
 * disposes each view, then passes this item to the collector's DisposeAndRemove, and finally
 * disposes the node. Subclasses set Views, which Dispose iterates.
 */
namespace SYDENOR.Common.UI.ModelView.V3
{
    using System;
    using System.Collections.Generic;
    using ContentSystem.Scenes;
    using Evtero;
    using Evtero.Components;
    using Evtero.Events;
    using Evtero.MVC;
    using Evtero.Scene.V3;

    public abstract class BaseScrollItemNode : IScrollItem, IDisposableOwner
    {
        public IReadOnlyList<GameComponent> Views { get; protected set; }

        protected readonly AbstractNode _sceneObject;

        protected BaseScrollItemNode(AbstractNode node) { _sceneObject = node; }

        public virtual void Dispose()
        {
            foreach (var view in Views)
            {
                view.Dispose();
            }

            _sceneObject.Game.DisposeCollector.DisposeAndRemove(this);
            _sceneObject.Dispose();
        }

        /// <summary>
        /// Hands this item and its node, passed both as root and as target, to
        /// ViewFieldsInitializeCommand along with the given strings.
        /// </summary>
        public void FillFieldsWithNodes(params string[] info) { new ViewFieldsInitializeCommand().Execute(this, _sceneObject, _sceneObject, info); }

        /// <summary>
        /// Sends the state name to the node's state machine as a ParamEvent.
        /// </summary>
        public void ChangeState(ControlNode node, string state) { node.StateMachine.SendEvent(new ParamEvent<string>(state)); }

        public virtual Size ItemSize { get; protected set; }

        public virtual T AddOwnership<T>(T obj) where T : IDisposable { return _sceneObject.Game.DisposeCollector.Add(this, obj); }

        public virtual T RemoveOwnership<T>(T obj) where T : IDisposable { return _sceneObject.Game.DisposeCollector.Remove(this, obj); }
    }
}
