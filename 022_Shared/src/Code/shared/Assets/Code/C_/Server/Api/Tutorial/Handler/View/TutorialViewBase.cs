/*
 * Base for tutorial overlay views on a UI control. Subclasses override the event type (default
 * UpEvent), the fade coefficient (0.8), the close-once-shown flag (false) and the Show and Hide
 * tasks, which by default finish at once.
 */
using System;
using System.Threading.Tasks;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Tutorial.Api.Handler.View
{
    public abstract class TutorialViewBase : UIControlV3
    {
        public virtual Type EventType => typeof(UpEvent);
        public virtual float FadeCoefficient => 0.8f;
        public virtual bool CloseOnceShown => false;

        protected TutorialViewBase(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {}
                
        public virtual Task Show()
        {
            return Task.CompletedTask;
        }

        public virtual Task Hide()
        {
            return Task.CompletedTask;
        }
    }
}
