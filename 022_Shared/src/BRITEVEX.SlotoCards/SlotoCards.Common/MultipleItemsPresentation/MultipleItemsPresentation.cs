/*
 * Places a set of items in a container and hands them to an injected animation that shows them.
 * The calls must come in order: Attach sets the container, Configure passes settings to the
 * animation, and Initialize builds the items. ShowPresentation then runs the animation, and
 * Deinitialize removes the items again before Dettach. Initialize and ShowPresentation check that
 * a container is attached. If none is, they log an error and do nothing. ShowPresentation then
 * returns a completed Unit task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Animation;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.View;
using XLog;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation
{
    internal class MultipleItemsPresentation : IMultipleItemsPresentation
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MultipleItemsPresentation), null);
        private readonly IMultipleItemsPresentationAnimation _presentationAnimation;
        private readonly List<IMultipleItemsPresentationItem> _items;
        /// <summary>
        /// Null until Attach and again after Dettach; Initialize and ShowPresentation check it,
        /// Deinitialize does not.
        /// </summary>
        private ContainerNode _itemsContainer;
        
        public MultipleItemsPresentation(IMultipleItemsPresentationAnimation presentationAnimation)
        {
            _presentationAnimation = presentationAnimation;
            _items = new List<IMultipleItemsPresentationItem>();
        }

        public void Attach(ContainerNode containerNode)
        {
            _itemsContainer = containerNode;
        }

        public void Dettach()
        {
            _itemsContainer = null;
        }

        public void Configure(MultipleItemsPresentationSettings settings)
        {
            _presentationAnimation.Configure(settings);
        }

        /// <summary>
        /// The caller builds each item from its model. Every item starts hidden, so nothing shows
        /// before the animation reveals it. A second call without Deinitialize adds to the items
        /// already held, and the animation then gets the whole combined list.
        /// </summary>
        public void Initialize<TItemModel>(TItemModel[] itemModels, Func<TItemModel, IMultipleItemsPresentationItem> createItem) where TItemModel : class
        {
            if (!ValidatedComponent()) return;
            
            var modelsCount = itemModels.Length;

            for (var i = 0; i < modelsCount; i++)
            {
                var itemModel = itemModels[i]; 
                var item = createItem(itemModel);
                item.Hidden = true;
                _itemsContainer.AddChild(item.Node);
                _items.Add(item);
            }
            
            // The animation gets the items in model order and the container's bounding rect, read
            // after the children were added.
            _presentationAnimation.Initialize(_items.ToArray(), _itemsContainer.BoundingRect);
        }

        /// <summary>
        /// Call before Dettach: it removes each item node through the attached container. With no
        /// items it only resets the animation.
        /// </summary>
        public void Deinitialize()
        {
            _presentationAnimation.Deinitialize();

            foreach (var item in _items)
            {
                _itemsContainer.RemoveChild(item.Node);
            }

            _items.Clear();
        }

        public Task<Unit> ShowPresentation()
        {
            if (!ValidatedComponent()) return Task.FromResult(Unit.Nothing);
            
            return _presentationAnimation.ShowPresentation();
        }

        private bool ValidatedComponent()
        {
            if (_itemsContainer == null)
            {
                Log.Error("Component were not attached to any containers.", null);
                return false;
            }
            return true;
        }
    }
}
