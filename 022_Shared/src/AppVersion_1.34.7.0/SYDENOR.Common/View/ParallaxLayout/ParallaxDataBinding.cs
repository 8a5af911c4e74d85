/*
 * Places views created for data items into a fixed set of container slots. Initialize collects the
 * ContainerNode children of the given node as slots and initializes the binding. Setting Source
 * clears every slot, then asks the binding for an item context at index (0, n) for the n-th item
 * and adds that context's node views to the n-th slot. Initialize must run before Source is set.
 * DeInitialize clears the slots, then deinitializes and disposes the binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.MVC;
using Index = Evtero.MVC.Index;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.ParallaxLayout
{
    public class ParallaxDataBinding
    {
        private readonly IDataViewBinding _binding;

        private ContainerNode _itemsContainer;
        private List<ContainerNode> _itemContainers;

        private IEnumerable<object> _source;

        public ParallaxDataBinding(IDataViewBinding binding)
        {
            _binding = binding;
        }

        public void Initialize(ContainerNode itemsContainer)
        {
            _itemsContainer = itemsContainer;
            // Children that are not ContainerNode are dropped, so slot order is the order of the
            // container children only.
            _itemContainers = _itemsContainer.Children.Select(n => n as ContainerNode).Where(n => n != null).ToList();
            _binding.Initialize();
        }

        public void DeInitialize()
        {
            ResetBinding();
            _binding.Deinitialize();
            _binding.Dispose();
        }

        public IEnumerable<object> Source
        {
            get { return _source; }
            set
            {
                // Old views are removed before the new source is stored; setting null only clears
                // the slots.
                if (_source != null)
                {
                    ResetBinding();
                }
                _source = value;
                if (_source != null)
                {
                    UpdateBinding();
                }
            }
        }

        private void UpdateBinding()
        {
            int componentIndex = 0;
            foreach (object item in _source)
            {
                ScrollItemContext itemContext = _binding.CreateItemContext(new Index(0, componentIndex), item);
                // Items map to slots by position, so there must be at least as many slots as
                // items, or the list index throws ArgumentOutOfRangeException.
                ContainerNode itemContainer = _itemContainers[componentIndex++];
                foreach (var gameComponent in itemContext.ScrollItem.Views)
                {
                    // Views that are not AbstractNode are skipped and never added.
                    var node = gameComponent as AbstractNode;
                    if (node != null)
                    {
                        itemContainer.AddChild(node);
                    }
                }
            }
        }

        private void ResetBinding()
        {
            foreach (var itemContainer in _itemContainers)
            {
                itemContainer.RemoveAllChildren();
            }
        }
    }
}
