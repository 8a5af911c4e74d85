/*
 * Scene node that hosts a SmallCardView and passes data and state calls to it. The constructor
 * creates the view through the UI factory and subscribes to its click and cancel-touch events. It
 * then sizes its own bounding rect to the view's item size and adds each node from the view's
 * Views as its children. Dispose detaches those children and then disposes the view before calling
 * base.
 */
using SYDENOR.Common.View;
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using BRITEVEX.Shared.Collectibles.ViewModel;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    public class SmallCardNode<TModel> : ContainerNode, IControlDataView<TModel> where TModel : CardViewModel
    {
        private readonly SmallCardView<TModel> _view;

        public SmallCardNode(Game game, UIFactory uiFactory) : base(game, 0)
        {
            _view = uiFactory.CreateAndInitialize<SmallCardView<TModel>>();

            _view.CardClicked += OnCardClicked;
            _view.CardCanceledTouch += OnCardCanceledTouch;

            // Keeps the current X and Y and replaces only the width and height with the view's
            // item size.
            BoundingRect = new Rectangle(BoundingRect.X, BoundingRect.Y, _view.ItemSize.Width, _view.ItemSize.Height);

            foreach (AbstractNode components in _view.Views)
            {
                AddChild(components);
            }
        }
		
        /// <summary>
        /// This method is virtual, and the one-argument overload routes through it with tag 0.
        /// </summary>
        public virtual void SetData(TModel cardViewModel, int tag)
        {
            _view.SetData(cardViewModel, tag);
        }

        public void SetData(TModel cardViewModel)
        {
            SetData(cardViewModel, 0);
        }

        public void SetReceivePopupState(bool value)
        {
            _view.SetHeaderActive(value);
        }

        public void ToBingoState()
        {
            _view.ToBingoState();
        }
		
        public SmallCardView<TModel> View
        {
            get { return _view; }
        }
        
        /// <summary>
        /// A canceled touch returns the card to its Up animation state, and subclasses may override
        /// this.
        /// </summary>
        protected virtual void OnCardCanceledTouch()
        {
            View.RunAnimationForCardState(CardState.Up);
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to react to a click.
        /// </summary>
        protected virtual void OnCardClicked()
        {
        }

        /// <summary>
        /// Only when disposing, the view's nodes are removed from this container before the view
        /// itself is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (AbstractNode components in _view.Views)
                {
                    RemoveChild(components);
                }

                _view.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
