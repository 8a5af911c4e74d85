/*
 * A button whose look comes from a StackedLayout: the state code from GetState picks which child
 * component is visible. Enabled and pressed changes both recompute the code. When the layout
 * reports a newly chosen child, that child's action is run through an ActionActivator. Initialize
 * sets the first state after base initialization, because the layout only applies a state once its
 * owner reports IsInitialized.
 */
using System;
using Evtero.Actions;
using Evtero.Content;

namespace Evtero.Scene.Widgets
{
    public class StackedButton : Button, IStacked
    {
        private StackedLayout layout;

        private ActionActivator activator;

        public StackedButton(
            Game game,
            IContentManager contentManager) : base(game, contentManager)
        {
            layout = new StackedLayout(this);
            layout.CurrentComponentChanged +=
                new Action<ComplexGameComponent, string>(OnCurrentComponentChange);

            activator = new ActionActivator(game);

            // Both handlers feed the same state code, since either flag change alters it.
            this.EnabledChanged += delegate(Widget arg1, bool arg2)
            {
                this.UpdateState();
            };

            this.StateChanged += delegate(AbstractButton arg1, bool arg2)
            {
                this.UpdateState();
            };
        }

        public StackedLayout Layout
        {
            get
            {
                return layout;
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            this.layout.CurrentState = AbstractButtonExtension.GetState(this);
        }

        protected void UpdateState()
        {
            this.layout.CurrentState = AbstractButtonExtension.GetState(this);
        }

        protected void OnCurrentComponentChange(
            ComplexGameComponent component,
            string actionId)
        {
            // The previous action is stopped on every switch, even when the new child is null or
            // not a SceneObject.
            this.activator.Stop();
            SceneObject sceneObject = component as SceneObject;
            if (sceneObject != null)
            {
                AbstractIntervalAction action = null;
                // With no action id for the state, the child's own Id is tried as the key; if
                // neither finds an action, null is assigned.
                if (String.IsNullOrEmpty(actionId))
                {
                    sceneObject.Actions.TryGetValue(component.Id, out action);
                }
                else
                {
                    sceneObject.Actions.TryGetValue(actionId, out action);
                }

                this.activator.Action = action;
                this.activator.Start();
            }
        }
    }
}
