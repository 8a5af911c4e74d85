/*
 * Scene-resource popups for mega wins that format the win amount with a configurable formatter
 * and, in the super-win variant, add an optional share mode. The base class formats amounts with
 * the injected formatter or, when none is set, a shared SimpleDigitRangeFormatter. Share mode is
 * switched on by WithShare. From then on, closing goes through the scene state machine's
 * HideElementShare action instead of the base hide, and the touch filter is narrowed to the share
 * button's rectangle on screen.
 */
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using MegaWinPopupBase = BRITEVEX.Machines.UI.Popups.MegaWin.V3.MegaWinPopupBase;
using SM.TextValueFormatter.Contracts;
using static Evtero.Ext.NodeExtensions;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.View;
using SM.TextValueFormatter.Implementation;
using Unit = Evtero.Unit;

namespace BRITEVEX.Machines.Slots.Components.CustomWinPopup.Popups
{
    [MachinesSceneResource]
    public class CustomMegaWinPopupBase : MegaWinPopupBase
    {
        public CustomMegaWinPopupBase(ContainerNode rootSceneObject, Navigator navigator,
            IHierarchicContentManager contentManager) : base(rootSceneObject, navigator, contentManager)
        {
        }

        protected override string GetWinAmountText(double value)
        {
            // A null formatter is allowed at any time and falls back to the static default, which
            // every popup without its own formatter shares.
            return (_winAmountFormatter ?? DefaultWinAmountFormatter).Format(value);
        }

        public CustomMegaWinPopupBase WithWinAmountFormatter(IValueFormatter winAmountFormatter)
        {
            _winAmountFormatter = winAmountFormatter;
            return this;
        }

        private IValueFormatter _winAmountFormatter;
        
        private static readonly IValueFormatter DefaultWinAmountFormatter = new SimpleDigitRangeFormatter();
    }

    [MachinesSceneResource("slot/popups/win/super.object", SceneVersion.CName)]
    public class CustomSuperWinPopup : CustomMegaWinPopupBase
    {
        public CustomSuperWinPopup(ContainerNode rootSceneObject, Navigator navigator,
            IHierarchicContentManager contentManager) : base(rootSceneObject, navigator, contentManager)
        {
            _isShare = false;
        }

        /// <summary>
        /// Changes this popup and returns it. Clicking the button closes with CloseAndShare, and
        /// the close is completed by DoClose only when the HideElementShare action reports Done.
        /// </summary>
        public CustomSuperWinPopup WithShare()
        {
            _isShare = true;
            // Searches the scene breadth-first for a node with the share button name.
            _shareBtn = _sceneObject.BfSearch<ButtonNode>(ShareBtnName);
            _shareBtn.Clicked += () => ClosePopup(MegaWinResult.CloseAndShare);

            ContentContainer.PostStateMachineEvent(ShowElementShare);
            ContentContainer.GetStateMachineAction(HideElementShare).Done += () => { DoClose(Result); };

            return this;
        }

        /// <summary>
        /// In share mode, hiding only posts the state-machine event; the popup actually closes
        /// later through the Done handler registered in WithShare.
        /// </summary>
        protected override void HidePopup()
        {
            if (_isShare)
            {
                ContentContainer.PostStateMachineEvent(HideElementShare);
                return;
            }

            base.HidePopup();
        }

        /// <summary>
        /// Converts the share button's touchable area to screen space. The button's position minus
        /// its origin plus the area offset gives a position relative to the parent. Subtracting the
        /// parent's origin, scaling by the grandparent's scale and adding the parent's world
        /// position gives the screen position. The size is scaled the same way and truncated to
        /// int; for example, a 100×40 area at scale 0.5 becomes 50×20.
        /// </summary>
        protected override RectangularTouchFilter CreateTouchFilter()
        {
            if (_isShare)
            {
                Vector2D relativePosition = Vector2D.Add(
                    Vector2D.Subtract(_shareBtn.TransformModel.Position, _shareBtn.TransformModel.Origin),
                    _shareBtn.TouchableArea.Position());
                var parentModel = _shareBtn.Parent.CalculateTransformModel();
                var localPosition = Vector2D.Subtract(relativePosition, parentModel.Origin);
                localPosition = Vector2D.Multiply(localPosition, _shareBtn.Parent.Parent.TransformModel.Scale);
                var globalPosition = Vector2D.Add(localPosition, parentModel.WorldTransform.Position);
                var area = Vector2D.Multiply(new Vector2D(_shareBtn.TouchableArea.Width,
                    _shareBtn.TouchableArea.Height), _shareBtn.Parent.Parent.TransformModel.Scale);
                return new RectangularTouchFilter(Game, new Rectangle(globalPosition, new Size((int) area.X, (int) area.Y)));
            }

            return base.CreateTouchFilter();
        }

        private bool _isShare;
        private ButtonNode _shareBtn;
        
        private const string ShowElementShare = "ShowElementShare";
        private const string HideElementShare = "HideElementShare";
        private const string ShareBtnName = "ShareBtn";
    }
}
