/*
 * Base control that wraps a scene's root container as its child and takes that container's
 * bounding rect. It serves as a general scene behavior target and a disposable owner.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Localization;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using XLog;

namespace SYDENOR.Common.UI
{
    public class UIControlV3 : WidgetNode, ISceneBehaviorTarget, IDisposableOwner
    {
        public ContainerNode Scene
        {
            get { return _sceneObject; }
        }

        public readonly IHierarchicContentManager ContentManager;
        protected readonly ContainerNode _sceneObject;

        protected UIControlV3(ContainerNode rootNode, IHierarchicContentManager contentManager) : base((rootNode).Game)
        {
            _sceneObject = rootNode;
            ContentManager = contentManager;

            AddChild(_sceneObject);

            BoundingRect = _sceneObject.BoundingRect;

            // Virtual call from the constructor: overrides run before a derived class's
            // constructor body, so fields that body sets are not yet assigned.
            InitializeComponents();

            // Set after InitializeComponents, replacing any Id set there.
            Id = GetType().Name;
        }

        /// <summary>
        /// Rejects any root that is not a ContainerNode with ArgumentException.
        /// </summary>
        protected UIControlV3(AbstractNode rootNode, IHierarchicContentManager contentManager)
            : this(rootNode as ContainerNode ?? throw new System.ArgumentException("The root of a UIControlV3 must be a ContainerNode", nameof(rootNode)), contentManager)
        {
        }

        public void FillFieldsWithNodes(params string[] info)
        {
            new ViewFieldsInitializeCommand().Execute(this, this, _sceneObject, info);
        }

        public void ChangeState(ControlNode node, string state)
        {
            node.StateMachine.SendEvent(new ParamEvent<string>(state));
        }

        protected virtual void InitializeComponents()
        {
        }

        public void AttachBehavior(ISceneBehavior behavior)
        {
            // Behaviors attach to the scene root, not to this control.
            behavior.AttachTo(_sceneObject);
        }

        public virtual bool IsBehaviorSupported<TSceneBehavior>() where TSceneBehavior : ISceneBehavior
        {
            // Every behavior is accepted unless a subclass overrides this.
            return true;
        }

        /// <summary>
        /// The explicit interface members forward to the inherited ownership methods.
        /// </summary>
        T IDisposableOwner.AddOwnership<T>(T obj)
        {
            return AddOwnership(obj);
        }

        T IDisposableOwner.RemoveOwnership<T>(T obj)
        {
            return RemoveOwnership(obj);
        }
    }
}
