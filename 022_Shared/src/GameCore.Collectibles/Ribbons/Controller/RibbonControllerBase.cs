/*
 * Forwards the clicks on a ribbon view's menu buttons to one MenuClicked event, each tagged with
 * its own CollectiblesPopupResult, and passes counter, show and minimize calls straight through to
 * the ribbon. Ribbon and RibbonCounter are protected fields that nothing in this class assigns,
 * and OnInitialize dereferences Ribbon, so a derived controller must set it before initialization
 * or the handler wiring throws. RibbonCounter is read only once, during OnInitialize. Start, stop
 * and dispose do nothing here.
 */
#region using

using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Shared.Collectibles.Ribbons.UI;

#endregion

namespace BRITEVEX.Shared.Collectibles.Ribbons.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class RibbonControllerBase : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase
    {
        #region Static and Constant fields, properties and indexers

        public const int RibbonDrawOrderWithoutFadeout = 16;
        public const int RibbonDrawOrderWithFadeout = 12;

        #endregion

        #region class member fields

        protected IRibbon Ribbon;

        protected long RibbonCounter;

        #endregion

        #region public event

        /// <summary>
        /// The no-op handler means the event is never null, so the click lambdas can invoke it
        /// without a check, even when nothing has subscribed.
        /// </summary>
        public event Action<CollectiblesPopupResult> MenuClicked = a => { };

        #endregion

        #region Constructors

        public RibbonControllerBase(UIFactory uiFactory, IOverlayFactory overlayFactory)
            : base(uiFactory, overlayFactory)
        {
        }

        #endregion

        #region Properties, indexers

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        #endregion

        #region Overrides

        protected override void OnInitialize()
        {
            Ribbon.HistoryClicked += () =>
            {
                MenuClicked(CollectiblesPopupResult.ShowHistory);
            };
            Ribbon.RulesClicked += () => 
            {
                MenuClicked(CollectiblesPopupResult.ShowRules);
            };
            Ribbon.PrizesClicked += () => 
            {
                MenuClicked(CollectiblesPopupResult.ShowPrizes);
            };
            Ribbon.CraftingClicked += () =>
            {
                MenuClicked(CollectiblesPopupResult.ShowCraftingPreview);
            };

            Ribbon.NewsClicked += () =>
            {
                MenuClicked(CollectiblesPopupResult.ShowNews);
            };

            Ribbon.ArchiveClicked += () =>
            {
                MenuClicked(CollectiblesPopupResult.ShowArchive);
            };

            // Sends the counter value held before initialization to the ribbon; later changes must
            // come through SetHistoryCounter, because the field is not read again.
            SetHistoryCounter(RibbonCounter);

            // The ribbon starts with the no-fadeout draw order, 16, rather than the fadeout value,
            // 12.
            Ribbon.DrawOrder = RibbonDrawOrderWithoutFadeout;
        }

        public void SetHistoryCounter(long count)
        {
            Ribbon.UpdateCounter(count);
        }

        public void ShowRibbon(ShowRibbonState state)
        {
            Ribbon.ShowWithAnimation(state);
        }

        public Task MinimizeRibbon()
        {
            return Ribbon.Minimize();
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        #endregion
    }
}
