/*
 * Shows a payment card's benefits in two places: a static holder view placed inside the card's
 * key-benefits container, and a scrollable table that fills the given container. The constructor
 * creates the holder first and then the table, so SetBenefits only works after construction.
 * SetBenefits gives the key benefits to the holder and gives the key plus additional benefits to
 * the table. Touches on the table raise Scrolling for mostly vertical moves, while taps and swipes
 * are marked ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.View;

namespace PaymentPageTemplate.View.Benefits
{
    public class PaymentPageTemplateBenefitsPanelView : IPaymentPageTemplateBenefitsPanelView
    {
        /// <summary>
        /// Weight applied to vertical movement in OnMove, so a drag still counts as scrolling when
        /// it is somewhat more horizontal than vertical.
        /// </summary>
        private const double BenefitsScrollPriority = 1.5;
        /// <summary>
        /// SetBenefits inserts separators only when the merged list holds more than this many
        /// benefits, that is three or more.
        /// </summary>
        private const int MinimumBenefitsForAddingSeparator = 2;

        private readonly UIFactory _uiFactory;
        private readonly ContainerNode _container;
        private readonly IPaymentPageTemplateBenefitsHolderView _benefitStaticView;
        private readonly IPaymentPageTemplateBenefitsView _cardView;

        private TableNode _benefitsScroll;

        /// <summary>
        /// Key benefits followed by additional ones, replaced on each SetBenefits call.
        /// </summary>
        private PaymentPageTemplateBenefitModel[] _scrollBenefits;

        /// <summary>
        /// Starts with an empty handler so OnMove can raise it without a null check.
        /// </summary>
        public event Action Scrolling = () => { };

        public PaymentPageTemplateBenefitsPanelView(
            ContainerNode container,
            IPaymentPageTemplateBenefitsView cardView,
            PaymentPageFaceliftKind kind,
            UIFactory uiFactory,
            IPaymentPageTemplateBenefitsHolderViewFactory benefitsHolderFactory
        )
        {
            _uiFactory = uiFactory;

            _container = container;

            _benefitStaticView = benefitsHolderFactory.Get();

            // SlotoClub pages get an extra separator on the holder before the holder is attached
            // to the card.
            if (kind == PaymentPageFaceliftKind.SlotoClubPaymentPage)
            {
                _benefitStaticView.WithSlotoClubSeparator();
            }

            _cardView = cardView;
            // The holder goes into the card view's key-benefits container, not into _container;
            // only the table is added there.
            cardView.KeyBenefitsContainer.AddChild(_benefitStaticView.Node);

            InitScroll();
        }

        private PaymentPageTemplateBenefitScrollItem CreateViewScroll()
        {
            return _uiFactory.CreateAndInitialize<PaymentPageTemplateBenefitScrollItem>();
        }

        private PaymentPageTemplateBenefitSeparatorItem CreateViewSeparator()
        {
            return _uiFactory.CreateAndInitialize<PaymentPageTemplateBenefitSeparatorItem>();
        }

        private void InitScroll()
        {
            var viewBinding = new DataViewBindingEx();

            // Each row model type maps to its item view: real benefits become scroll items and
            // separator stubs become separator items.
            viewBinding.Bind<PaymentPageTemplateBenefitModel, PaymentPageTemplateBenefitScrollItem>();
            viewBinding.Bind<PaymentPageTemplateBenefitSeparatorModelStub, PaymentPageTemplateBenefitSeparatorItem>();

            viewBinding.RegisterViewFactory<PaymentPageTemplateBenefitScrollItem>(CreateViewScroll);
            viewBinding.RegisterViewFactory<PaymentPageTemplateBenefitSeparatorItem>(CreateViewSeparator);

            // Pre-creates four benefit items and three separator items before the first data load.
            viewBinding.PreCacheItem<PaymentPageTemplateBenefitScrollItem>(4);
            viewBinding.PreCacheItem<PaymentPageTemplateBenefitSeparatorItem>(3);

            // The table starts at the container's size, uses dynamic row heights and grows with
            // its content.
            _benefitsScroll = new TableNode(_container.Game, viewBinding) {
                BoundingRect = new Rectangle(_container.BoundingRect.Size()),
                DefaultRowResizeMode = ResizeMode.Dynamic,
                SizeMode = SizeMode.Grow
            };
            _container.AddChild(_benefitsScroll);

            _benefitsScroll.TouchEvent += OnTouch;
            _benefitsScroll.EventOccured += AbandonAction;
        }

        private void OnTouch(WidgetNode widget, AbstractTouchEvent touchEvent) {
            // Only move events go on to OnMove; other touch events stop here.
            touchEvent.FilterEvent<MoveEvent>(OnMove);
        }

        private void AbandonAction(WidgetNode widget, Event evt)
        {
            // Taps and swipes on the table are marked ignored; movement is handled through OnTouch
            // instead.
            if (evt is TapEvent || evt is SwipeEvent)
            {
                evt.Ignore();
            }
        }

        private void OnMove(MoveEvent moveEvent)
        {
            // Example: a move of (10, 8) gives 8 × 1.5 = 12, which is above 10, so Scrolling is
            // raised. A move of (10, 6) gives 9, which is not above 10, so nothing fires. The sign
            // of the move does not matter because of Math.Abs.
            var move = moveEvent.Touch.Location - moveEvent.MoveTouch.Location;
            if (Math.Abs(move.Y) * BenefitsScrollPriority > Math.Abs(move.X))
            {
                Scrolling();
            }
        }

        public void Reset()
        {
            // Returns the table to its origin and resets the holder's own state.
            _benefitsScroll.ScrollTo(Vector2D.Zero);
            _benefitStaticView.Reset();
        }

        public void Dispose()
        {
            // Disposes only what this class created; the container and card view stay with their
            // owner.
            _benefitsScroll.Dispose();
            _benefitStaticView.Dispose();
        }

        public void SetBenefits(
            PaymentPageTemplateBenefitModel[] keyBenefits,
            PaymentPageTemplateBenefitModel[] additionalBenefits,
            PaymentPageTemplateBenefitModel[] buyButtonBenefits,
            PaymentPageTemplateBenefitViewType keyBenefitsViewType = PaymentPageTemplateBenefitViewType.Undefined
        )
        {
            _benefitStaticView.SetBenefits(keyBenefits, keyBenefitsViewType);

            _scrollBenefits = keyBenefits.Concat(additionalBenefits).ToArray();
            if (buyButtonBenefits.Length > 0) {
                // Only the first buy-button benefit's SkuId is passed to the card, and an empty
                // array leaves the buy button untouched.
                _cardView.SetBuyButtonBenefitType(buyButtonBenefits[0].SkuId);
            }

            // With three benefits the rows become benefit, separator, benefit, separator, benefit.
            // With one or two benefits there are no separators.
            var benefitsList = _scrollBenefits.Length > MinimumBenefitsForAddingSeparator ?
                                AddBenefitsSeparator(_scrollBenefits) :
                                _scrollBenefits.Cast<PaymentPageTemplateBenefitModelBase>().ToList();


            _benefitsScroll.DataModel = new WrappedListModel<PaymentPageTemplateBenefitModelBase>(benefitsList);
            // The card's show-button height is added to the last row, so the table ends with that
            // much extra space after the final row's content.
            var lastIndex = _benefitsScroll.DataModel.RowsCount - 1;
            var lastRowHeight = _benefitsScroll.RowHeight(lastIndex);

            _benefitsScroll.SetRowHeight(lastIndex, lastRowHeight + _cardView.GetShowButtonSize.Height);
        }

        private List<PaymentPageTemplateBenefitModelBase> AddBenefitsSeparator(
            PaymentPageTemplateBenefitModel[] benefits
        )
        {
            // A capacity of 2n − 1 fits n benefits and n − 1 separators, for example 5 for 3
            // benefits.
            var benefitsList = new List<PaymentPageTemplateBenefitModelBase>(benefits.Length * 2 - 1);

            for (var i = 0; i < benefits.Length - 1; i++)
            {
                benefitsList.Add(benefits[i]);
                benefitsList.Add(new PaymentPageTemplateBenefitSeparatorModelStub());
            }

            // The final benefit is added after the loop so that no separator follows it.
            benefitsList.Add(benefits[benefits.Length - 1]);
            return benefitsList;
        }
    }
}
