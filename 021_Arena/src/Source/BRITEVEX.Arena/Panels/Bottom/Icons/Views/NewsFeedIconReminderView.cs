/*
 * Extends the news-feed icon with a reminder tooltip. ShowReminderTooltip moves this view's scene
 * onto a new fade layer under a given root container and places it where a given base icon
 * appears. It also installs a touch filter on the navigator's root, and a touch outside the button
 * raises FadeClicked. HideReminderTooltip removes the filter, resets the tooltip state and
 * detaches the fade layer.
 */
using System;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    public class NewsFeedIconReminderView : NewsFeedIconView
    {
        private readonly RectangularTouchFilter.Factory _rectangularTouchFilterFactory;
        private readonly Navigator _navigator;

        private FadeNode _fade;
        private RectangularTouchFilter _rectangularTouchFilter;

        public event Action FadeClicked = () => { };

        public NewsFeedIconReminderView(
            ContainerNode rootNode,
            IHierarchicContentManager contentManager,
            Navigator navigator,
            RectangularTouchFilter.Factory rectangularTouchFilterFactory)
            : base(rootNode, contentManager)
        {
            _navigator = navigator;
            _rectangularTouchFilterFactory = rectangularTouchFilterFactory;
        }

        public void ShowReminderTooltip(ContainerNode rootContainer, AbstractNode baseIcon)
        {
            _fade = new FadeNode(Game, 0.8f);
            rootContainer.AddChild(_fade);

            // The base icon's local position is divided by its ancestors' combined scale before
            // conversion to world space. After reparenting, that world point is mapped into the
            // view's space and multiplied by the view's new combined ancestor scale.
            var scaleFactor = CalculateNodeScaleFactor(baseIcon);
            var position = baseIcon.CalculateLocalToWorld(Vector2D.Divide(baseIcon.TransformModel.Position, scaleFactor));
            _fade.AddChild(_sceneObject);

            var computedScaleFactor = CalculateNodeScaleFactor(_sceneObject);

            var result = Vector2D.Multiply(_sceneObject.CalculateWorldToLocal(position), computedScaleFactor);
            _sceneObject.TransformModel.Position = result;
            _sceneObject.TransformModel.Scale = scaleFactor;
            TooltipReminder_Show();

            SubscribeOnTouch();
        }

        /// <summary>
        /// Multiplies the scales of all ancestors, not including the node's own scale. For example,
        /// parents scaled (2,2) and (0.5,1) give (1,2), and a node with no parent gives One.
        /// </summary>
        private static Vector2D CalculateNodeScaleFactor(AbstractNode node)
        {
            var result = Vector2D.One;
            var parent = node.Parent;
            while (parent != null)
            {
                result = Vector2D.Multiply(result, parent.TransformModel.Scale);
                parent = parent.Parent;
            }
            return result;
        }

        public void HideReminderTooltip()
        {
            // Returns early when the tooltip was never shown or the fade layer is already empty,
            // so repeated calls do nothing.
            if (_fade == null || _fade.Children.Count == 0)
                return;

            UnsubscribeFromTouch();

            TooltipReminder_Default();

            var rootContainer = _fade.Parent;
            rootContainer?.RemoveChild(_fade, ComponentRemoveMode.Immediate);
        }

        private void SubscribeOnTouch()
        {
            if (_rectangularTouchFilter == null)
            {
                // The filter is created once and reused. It confines exclusive touch handling to
                // the area of _iconBtn and reports touches outside it.
                _rectangularTouchFilter = _rectangularTouchFilterFactory(RectangularTouchFilter.Mode.MakeInside, "NewsFeedIcon.TouchFilter",
                    ExclusivityState.Exclusive, _iconBtn);
                _rectangularTouchFilter.TouchOutsideAllowedAreas += () => { FadeClicked(); };
            }

            // The check keeps a second call from adding the same filter twice.
            if (!_navigator.Root.EventFilters.Contains(_rectangularTouchFilter))
            {
                _navigator.Root.EventFilters.Add(_rectangularTouchFilter);
            }
        }

        private void UnsubscribeFromTouch()
        {
            if (_rectangularTouchFilter != null)
            {
                _rectangularTouchFilter.TouchOutsideAllowedAreas -= FadeClicked;
                _navigator.Root.EventFilters.Remove(_rectangularTouchFilter);
                // Nulling the field makes the next SubscribeOnTouch build a fresh filter.
                _rectangularTouchFilter = null;
            }
        }

        #region Disposable

        override protected void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                UnsubscribeFromTouch();
                _fade.DisposeIfNotNull();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
