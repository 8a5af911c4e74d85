/*
 * A store bonus tutorial popup on the payment page. AsTutorial registers the excluded nodes with a
 * touch hook and shows the tutorial. When the hook raises Canceled, the tutorial is hidden and the
 * popup closes with Unit.Nothing.
 */
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Shared.Payments.View
{
    using TouchHook = BRITEVEX.CommonViews.Items.TouchHook;

    [SceneResource("StoreBonus/sceneTutorial@.object")]
    public class PaymentPageStoreBonusIntro : PopupV3<Unit>
    {
        private readonly TouchHook _touchHook;
        public ControlNode _tutorialInPaymentPage;

        public PaymentPageStoreBonusIntro(ContainerNode rootSceneObject, IHierarchicContentManager contentManager,
            TouchHook.Factory touchHookFactory)
            : base(rootSceneObject, contentManager)
        {
            // The hook is created in the constructor under the PaymentPageStoreBonus name, but
            // nothing subscribes to it until AsTutorial runs.
            _touchHook = touchHookFactory("PaymentPageStoreBonus", null);
        }

        /// <summary>
        /// Returns this for chaining; each additional call subscribes CloseIntro again and adds
        /// more excluded nodes.
        /// </summary>
        public PaymentPageStoreBonusIntro AsTutorial(params AbstractNode[] excludedObjects)
        {
            _touchHook.Canceled += CloseIntro;
            _touchHook.Add(excludedObjects);

            TutorialInPaymentPage_Show();

            return this;
        }

        private void CloseIntro()
        {
            TutorialInPaymentPage_Hide();
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// This only cancels the touch hook. The popup closes only through CloseIntro, which
        /// AsTutorial attaches.
        /// </summary>
        public void HideAll()
        {
            _touchHook.Cancel();
        }

        public void TutorialInPaymentPage_Default()
        {
            _tutorialInPaymentPage.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void TutorialInPaymentPage_Show()
        {
            _tutorialInPaymentPage.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        public void TutorialInPaymentPage_Hide()
        {
            _tutorialInPaymentPage.StateMachine.SendEvent(new ParamEvent<string>("hide"));
        }

        protected override void InitializeComponents()
        {
            // Assigned before base initialization; the show, hide and default helpers rely on
            // InitializeComponents having run.
            _tutorialInPaymentPage = _sceneObject.FindById<ControlNode>("TutorialInPaymentPage");
            base.InitializeComponents();
        }
    }
}
