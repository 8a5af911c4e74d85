/*
 * Base for loading screens: a UI control that also receives load progress as IProgress of Single,
 * with subclasses supplying size, progress display and completion.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using System;

namespace BRITEVEX.Machines.UI.Controls
{
    public abstract class PreloaderBase : UIControlV3, IProgress<Single>
    {
        public abstract Size GetSize();
        public abstract void Report(Single value);
        public abstract void Done();

        protected PreloaderBase(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
        }
    }
}
