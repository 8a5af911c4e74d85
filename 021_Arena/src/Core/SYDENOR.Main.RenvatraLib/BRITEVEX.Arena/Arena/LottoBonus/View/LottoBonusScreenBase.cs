/*
 * Abstract base for lotto bonus popup screens. Derived screens supply the scene nodes (balls,
 * share checkboxes, the sphere node, the loyalty panel), and this base turns them into sphere
 * geometry, ball colours, promotion layout, loyalty percentages and button events. Share state
 * comes from an optional setting property given through WithShareValueHolder, which binds one
 * checkbox decorator per share checkbox. OnShow refreshes those decorators. The collect event
 * reports the holder's value, or IsShareAvailable when no holder was given. Dispose unregisters
 * the screen from the navigation stack and releases the holder and decorators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    public abstract class LottoBonusScreenBase : PopupV3<Unit>
    {
        public BalanceIndicationAnimator BalanceIndicationAnimator;
        protected delegate void ShowMoneyAnimation();
        protected const string BallTextAnimationKey = "TextAnimation";
        protected const string BallTextAnimation2Key = "TextAnimation2";
        protected const string BallTextAnimation3Key = "TextAnimation3";

        /// <summary>
        /// Each event starts with an empty handler, so the Raise methods can invoke it with no
        /// subscribers without a null check.
        /// </summary>
        public event Action ShuffleButtonClicked = () => { };
        public event Action WinResultViewCloseButtonClicked = () => { };
        public event Action<bool> WinResultViewCollectButtonClicked = a => { };

        public bool IsShareAvailable { get; set; }
        public bool IsTrsBoostEnable { get; set; }

        protected readonly INavigationStack NavigationStack;
        protected readonly IUIFactory UIFactory;
        protected readonly TouchHook.Factory TouchHookFactory;
        protected ShowMoneyAnimation ShowMoneyAnim;
        protected readonly LottoBonusSettings LottoBonusSettings;
        /// <summary>
        /// Set to true only by SetPromotion, and only when both promotion texts are non-empty;
        /// nothing here resets it.
        /// </summary>
        protected bool IsPromotionShowed;

        protected LottoBonusScreenBase(ContainerNode rootSceneObject, INavigationStack navigationStack, IUIFactory uiFactory, IHierarchicContentManager contentManager, TouchHook.Factory touchHookFactory, LottoBonusSettings lottoBonusSettings)
            : base(rootSceneObject, contentManager)
        {
            NavigationStack = navigationStack;
            UIFactory = uiFactory;
            TouchHookFactory = touchHookFactory;
            LottoBonusSettings = lottoBonusSettings;
        }

        #region Render position

        /// <summary>
        /// Multiplies the X scale of the sphere node by the X scale of every ancestor up to the
        /// root, giving its accumulated horizontal scale. For example, node 0.5, parent 2, root 1
        /// gives 1.0. Y scales are not considered.
        /// </summary>
        public float Scale
        {
            get
            {
                var scale = 1.0f;

                for (var node = SphereWidthSceneObject; node != null; node = node.Parent)
                    scale *= node.TransformModel.Scale.X;

                return scale;
            }
        }

        /// <summary>
        /// Radius is half the node's local bounding width times the accumulated scale; a width of
        /// 200 at scale 0.5 gives 50.
        /// </summary>
        public float SphereR
        {
            get { return 0.5f * Scale * SphereWidthSceneObject.BoundingRect.Width; }
        }

        /// <summary>
        /// Shifts the node's world X by one radius. The Y below is the node's world Y unchanged.
        /// </summary>
        public float WorldSphereX
        {
            get { return SphereWidthSceneObject.TransformModel.WorldTransform.Position.X + SphereR; }
        }

        public float WorldSphereY
        {
            get { return SphereWidthSceneObject.TransformModel.WorldTransform.Position.Y; }
        }

        #endregion

        /// <summary>
        /// Stores the holder, then, if the derived screen exposes share checkboxes, disposes the
        /// current decorators and binds a new one per checkbox to this holder. Calling it again
        /// rebinds to the newer holder. Returns this for chaining.
        /// </summary>
        public LottoBonusScreenBase WithShareValueHolder(SettingProperty<bool> shareValueHolder)
        {
            _shareValueHolder = shareValueHolder;

            if (ShareCheckBoxNodes != null)
            {
                _checkBoxStateDecorators.DisposeAll();
                _checkBoxStateDecorators = ShareCheckBoxNodes.Select(n => new CheckBoxStateDecorator(_shareValueHolder, n)).ToArray();
            }

            return this;
        }

        /// <summary>
        /// The null-conditional makes this a no-op when WithShareValueHolder never built
        /// decorators.
        /// </summary>
        public override void OnShow()
        {
            _checkBoxStateDecorators?.Each(decorator => decorator.UpdateCheckBoxState());
        }

        /// <summary>
        /// A fresh configuration is returned on each call, so a derived screen can change its copy
        /// without affecting others.
        /// </summary>
        protected BalanceIndicationConfiguration GetBalanceIndicationConfigurationBase()
        {
            return new BalanceIndicationConfiguration
                {
                    FadeOutDuration = 3180,
                    StartBalanceUpdateTime = 1200,
                    AnimCommonDuration = 3280,
                    BalanceAnimDuration = 1980
                };
        }

        /// <summary>
        /// The ball is created and initialized asynchronously by the UI factory; the token lets the
        /// caller cancel the creation.
        /// </summary>
        protected Task<LottoBonusBall> GetLottoBall(CancellationToken token)
        {
            return UIFactory.CreateAndInitializeAsync<LottoBonusBall>(token);
        }

        /// <summary>
        /// The container is looked up by id under the given root, defaulting to the first text
        /// animation key. The ball is attached to it as a child.
        /// </summary>
        protected void AddToAnimatingBall(ContainerNode rootContainer, AbstractNode ball, string containerName = BallTextAnimationKey)
        {
            var sceneConteiner = rootContainer.FindById<ContainerNode>(containerName);
            sceneConteiner.AddChild(ball);
        }

        /// <summary>
        /// The colour follows the multiplier's rank among the distinct values sorted ascending.
        /// Example: [3, 1, 2, 3] becomes [1, 2, 3], so multiplier 2 has index 1 and gets Gold.
        /// Equal multipliers share a colour. A multiplier absent from the list (index -1) or ranked
        /// ninth or later falls to the default, Pink.
        /// </summary>
        protected LottoBonusBall.Colors GetColorStateByMultiplierOrder(List<double> multipliers, double multiplier)
        {
            var orderedMultipliers = multipliers.Distinct().ToList();
            orderedMultipliers.Sort();
            switch (orderedMultipliers.IndexOf(multiplier))
            {
                case 0:
                    return LottoBonusBall.Colors.Pink;
                case 1:
                    return LottoBonusBall.Colors.Gold;
                case 2:
                    return LottoBonusBall.Colors.Blue;
                case 3:
                    return LottoBonusBall.Colors.Green;
                case 4:
                    return LottoBonusBall.Colors.Purple;
                case 5:
                    return LottoBonusBall.Colors.BlueViolet;
                case 6:
                    return LottoBonusBall.Colors.PaleGreen;
                case 7:
                    return LottoBonusBall.Colors.White;
                default:
                    return LottoBonusBall.Colors.Pink;
            }
        }

        protected void RaiseWinResultViewCloseButtonClicked(ButtonNode button)
        {
            // The button is disabled before the event is raised, so further taps on it raise
            // nothing more.
            button.Disabled = true;
            WinResultViewCloseButtonClicked();
        }

        protected void RaiseWinResultViewCollectButtonClicked(ButtonNode button)
        {
            button.Disabled = true;
            // The holder's value wins when a holder is set; otherwise IsShareAvailable is
            // reported.
            WinResultViewCollectButtonClicked((_shareValueHolder?.Value) ?? IsShareAvailable);
        }

        protected void RaiseShuffleButtonClicked()
        {
            ShuffleButtonClicked();
        }

        protected override void Dispose(bool disposing)
        {
            // Unregistering happens on both dispose paths; the holder and decorators are released
            // only when disposing is true.
            NavigationStack.Unregister(this);
            if (disposing)
            {
                _shareValueHolder = null;
                _checkBoxStateDecorators.DisposeAll();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the promotion and returns, leaving IsPromotionShowed untouched, when either text
        /// is null or empty. Otherwise it shows it, sets both texts and moves the title to sit on
        /// the content block. The restricted height is the content box height times its Y scale.
        /// The used height is the smaller of that and GetTextHeight. The block's Y is moved down by
        /// half the leftover space. Example: box height 100, Y scale 1, X scale 0.8 gives heights
        /// 100 and 80, so newPosY is content Y + 10. A title 20 high at scale 1 is then placed at
        /// content Y - 10.
        /// </summary>
        protected void SetPromotion(string titleText, string contentText, BitmapTextNode title, MultilineBitmapTextNode content, Action showAction, Action hideAction)
        {
            if (string.IsNullOrEmpty(titleText) || string.IsNullOrEmpty(contentText))
            {
                hideAction();
                return;
            }

            showAction();
            IsPromotionShowed = true;
            title.TextLineRenderer.Text = titleText;
            content.TextBlockRenderer.Text = contentText;
            float restricetedHeight = content.BoundingRect.Height*content.TransformModel.Scale.Y;
            float newTotalHeight = (float)Math.Min(restricetedHeight, GetTextHeight(content));
            float newPosY = content.TransformModel.Position.Y + (restricetedHeight - newTotalHeight)/2;
            title.TransformModel.Position = new Vector2D(title.TransformModel.Position.X, newPosY - title.BoundingRect.Height*title.TransformModel.Scale.X);
        }

        /// <summary>
        /// The checkbox is shown and enabled exactly when sharing is available, and hidden and
        /// disabled otherwise.
        /// </summary>
        protected void InitShareCheckBox(CheckBoxNode shareCkBx)
        {
            if (IsShareAvailable == false)
            {
                shareCkBx.Disabled = true;
                shareCkBx.Hidden = true;
            }
            else
            {
                shareCkBx.Disabled = false;
                shareCkBx.Hidden = false;
            }
        }

        /// <summary>
        /// Walks loyalty statuses 1 to 7. For each one it writes "+N%" into every text node whose
        /// id is "Percents" + status id + "Txt" + suffix, with N the status's fraction times 100;
        /// for example 0.25 gives "+25%". The dictionary lookup runs only inside the inner loop, so
        /// a status missing from the dictionary throws only if the panel has a node for it.
        /// </summary>
        protected void InitializeRewardsText(ControlNode trsPanel, Dictionary<LoyaltyStatus, double> statusToBonusPercent, string suffix)
        {
            foreach (int i in Enumerable.Range(1, 7))
            {
                var statusId = ((LoyaltyStatus)i).ToStatusStateId();
                foreach (var percentage in trsPanel.FindAllById<BitmapTextNode>("Percents" + statusId + "Txt" + suffix))
                {
                    percentage.TextLineRenderer.Text = string.Format("+{0}%", 100*statusToBonusPercent[(LoyaltyStatus)i]);
                }
            }
        }

        public abstract List<ControlNode> AnimatingBalls { get; protected set; }
        public abstract ControlNode FinishBall { get; }
        public abstract ControlNode FinishBallTwo { get; }
        public abstract ControlNode FinishBallThree { get; }
        /// <summary>
        /// Read by WithShareValueHolder; a null array means no decorators are built.
        /// </summary>
        public abstract CheckBoxNode[] ShareCheckBoxNodes { get; }
        public abstract void InitTrsPanel(Dictionary<LoyaltyStatus, double> loyaltyPercents, LoyaltyStatus userLoyaltyStatus);
        public abstract ContainerNode CoinsAnimationContainerNode { get; }
        /// <summary>
        /// The bounding width and the transform chain of this node drive Scale, SphereR and the
        /// world sphere coordinates.
        /// </summary>
        protected abstract AbstractNode SphereWidthSceneObject { get; }

        /// <summary>
        /// Height is the node's bounding height scaled by its X scale; SetPromotion compares this
        /// with the Y-scaled box height.
        /// </summary>
        private static float GetTextHeight(MultilineBitmapTextNode tso)
        {
            return tso.BoundingRect.Height*tso.TransformModel.Scale.X;
        }

        /// <summary>
        /// Null until WithShareValueHolder is called, and cleared again on dispose.
        /// </summary>
        private SettingProperty<bool> _shareValueHolder;
        private CheckBoxStateDecorator[] _checkBoxStateDecorators;
    }
}
