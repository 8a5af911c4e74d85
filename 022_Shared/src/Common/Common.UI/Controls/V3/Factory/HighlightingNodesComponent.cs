/*
 * Dims a container with a fade node and lifts chosen nodes above it by raising their draw order.
 * RemoveHighlight puts their orders back. The fade node is created on the first HighlightNodes
 * call and added to the container, and later calls reuse it.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class HighlightingNodesComponent : IHighlightingNodesComponent, IDisposable
    {
        private readonly Dictionary<AbstractNode, int> _elementToDefaultDrawOder = new Dictionary<AbstractNode, int>();
       
        private readonly IFadeNodeFactory _fadeNodeFactory;
        private readonly ContainerNode _containerNode;

        private FadeNode _fadeNode;        

        public HighlightingNodesComponent(ContainerNode containerNode, IFadeNodeFactory fadeNodeFactory)
        {
            _fadeNodeFactory = fadeNodeFactory;
            _containerNode = containerNode;
        }
        
        public void HighlightNodes(params AbstractNode[] onTopOfFadeElements)
        {
            InitializeLazy();
            _fadeNode.FadeEnabled = true;

            foreach (var element in onTopOfFadeElements)
            {
                _elementToDefaultDrawOder[element] = element.DrawOrder;
                // Example: with the factory's default order of 1000, an element at 5 moves to 1005
                // and 5 is recorded for restoring. An element passed again before RemoveHighlight
                // records the already raised value instead.
                element.DrawOrder += _fadeNode.DrawOrder;
            }
        }

        public void RemoveHighlight()
        {
            if (_fadeNode == null)
                return;

            _fadeNode.FadeEnabled = false;

            _elementToDefaultDrawOder.Each(element => { element.Key.DrawOrder = element.Value; });

            _elementToDefaultDrawOder.Clear();
        }

        private void InitializeLazy()
        {
            if (_fadeNode != null)
                return;
            
            _fadeNode = _fadeNodeFactory.Create();
            _containerNode.AddChild(_fadeNode);
        }

        /// <summary>
        /// Only drops the recorded orders without restoring them, and leaves the fade node in the
        /// container.
        /// </summary>
        public void Dispose()
        {
            _elementToDefaultDrawOder.Clear();
        }
    }
}
