/*
 * Placeholder scroll item holding one empty scene node and reporting a zero size. It accepts
 * page-space and empty-separator data and changes nothing for either. Views exposes that single
 * node, and Dispose disposes it.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Components;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.Helpers;
using SYDENOR.Common.UI.ModelView;
using SM.Slots.Utility.Language;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class EmptyView : IDataView<PageSpaceData>, IScrollItem, IDataView<EmptyPageSeparatorData>
    {
        private readonly AbstractNode _sceneObject;
        private readonly AbstractNode[] _views;
        /// <summary>
        /// Zero by zero and never reassigned.
        /// </summary>
        private Size _itemSize = new Size(0, 0);
        
        public EmptyView(Game game)
        {
            _sceneObject = new AbstractNode(game);
            // Views always returns this one-element array.
            _views = new[] { _sceneObject };
        }

        public Size ItemSize
        {
            get
            {
                return _itemSize;
            }
        }

        public IReadOnlyList<GameComponent> Views
        {
            get
            {
                return _views;
            }
        }

        public void SetData(PageSpaceData model, int tag)
        {
        }

        public void SetData(EmptyPageSeparatorData model, int tag)
        {
        }
    
        public void Dispose()
        {
            _sceneObject.Dispose();
        }
    }
}
