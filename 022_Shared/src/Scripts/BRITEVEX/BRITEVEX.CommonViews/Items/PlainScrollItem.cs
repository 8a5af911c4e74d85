/*
 * Base for a scroll item built from a template ControlNode. The constructor records the node's
 * size, collects descendant ControlNodes that have a non-empty Id, and extracts the node's
 * children into Views. Subclasses fill in data through SetData and find parts with Get, which
 * searches only the first view. Dispose runs OnDispose, then disposes the node and every view, and
 * finally hands this owner to the game's DisposeCollector.
 */
namespace BRITEVEX.CommonViews.Items
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ContentSystem.Scenes;
    using Evtero;
    using Evtero.Components;
    using Evtero.Ext;
    using Evtero.MVC;
    using Evtero.Scene.V3;
    using SYDENOR.Common.UI.ModelView;

    public abstract class PlainScrollItem<T> : IDataView<T>, IScrollItem, IDisposable, IDisposableOwner
    {
        private readonly List<ControlNode> _controlNodes;
        protected readonly Game Game;
        protected readonly ControlNode _node;

        public IReadOnlyList<GameComponent> Views { get; set; }
        public Size ItemSize { get; protected set; }

        public abstract void SetData(T model, int tag);

        protected PlainScrollItem(ControlNode node)
        {
            _node = node;
            Game = node.Game;
            ItemSize = node.BoundingRect.Size;

            // The search runs before ExtractChildren, while the children are still under node. The
            // Id check uses ToString because Id is not necessarily a string.
            _controlNodes = node.FindByType<ControlNode>().Where(cn => !string.IsNullOrEmpty(cn.Id?.ToString())).ToList();
            Views = _node.ExtractChildren();
        }

        protected IReadOnlyList<ControlNode> ControlNodes => _controlNodes;

        protected TComponent Get<TComponent>(string componentId) where TComponent : AbstractNode
        {
            // Requires Views to hold at least one element, and looks only inside the first.
            return ((AbstractNode)Views[0]).FindById<TComponent>(componentId);
        }

        public void Dispose()
        {
            // Runs first, so subclasses can clean up while the node and views still exist.
            OnDispose();

            _node.Dispose();
            foreach (var view in Views)
            {
                view.Dispose();
            }

            Game.DisposeCollector.DisposeAndRemove(this);
        }

        protected virtual void OnDispose()
        {
        }

        public TObject AddOwnership<TObject>(TObject obj) where TObject : IDisposable
        {
            // Objects registered here are tied to this item in DisposeCollector, which the
            // DisposeAndRemove call in Dispose passes back to.
            return Game.DisposeCollector.Add(this, obj);
        }

        public TObject RemoveOwnership<TObject>(TObject obj) where TObject : IDisposable
        {
            return Game.DisposeCollector.Remove(this, obj);
        }
    }
}
