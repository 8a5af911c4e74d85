/*
 * Scene-loaded control that, during InitializeComponents, finds the WelcomeBonus node and its
 * BonusText child, and lets callers replace that text. Cancel is empty, so cancelling through
 * ICancellable has no effect.
 */
namespace BRITEVEX.CommonViews.Overlays
{
    using Evtero.Content;
    using Evtero.Scene.V3;
    using SYDENOR.Common.Navigation;
    using SYDENOR.Common.UI;

    [SceneResource("Login/WelcomeBonusSpinner/sceneWelcomeBonus@.object", ScreenConstructor.SharedCM)]
    public class WelcomeBonusLoadingIndicator : UIControlV3, ICancellable
    {
        /// <summary>
        /// Both fields stay null until InitializeComponents runs, so SetText depends on
        /// initialisation having happened first.
        /// </summary>
        public ControlNode _welcomeBonus;
        public BitmapTextNode _bonusText;

        public WelcomeBonusLoadingIndicator(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
        }

        public void SetText(string text)
        {
            _bonusText.TextLineRenderer.Text = text;
        }

        public void Cancel()
        {
        }

        protected override void InitializeComponents()
        {
            _welcomeBonus = _sceneObject.FindById<ControlNode>("WelcomeBonus");
            _bonusText = _welcomeBonus.FindById<BitmapTextNode>("BonusText");

            base.InitializeComponents();
        }
    }
}
