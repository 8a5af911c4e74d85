/*
 * Popup announcing an N-of-a-kind result, with Share and Close buttons that end it with
 * SharingPopupResult.Share or SharingPopupResult.Cancel. InitializeComponents binds the scene
 * nodes by id, and the constructor then sets the share label and wires the two buttons. Callers
 * customise the popup through the chainable WithIcon and WithCountInTitle, and the icon added by
 * WithIcon is detached again in OnDeinitialize. The remaining public methods forward hover and up
 * events to the two buttons' state machines.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Legacy;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.UI.Popups.Common;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.UI.Popups.NInRow
{
    [SceneResource("Popups/SlotPopups/sceneFiveOfaKindPopup@.object", ScreenConstructor.Scrolling, SceneVersion.Scene3Ortho)] 
    public class NInRowPopup : PopupV3<SharingPopupResult>, IAutoClosable
    {
        private AbstractNode _icon;
        public ButtonNode _closeBtn;
        public ControlNode _iconContainer;
        public ButtonNode _shareBtn;
        public BitmapTextNode _t1;
        public BitmapTextNode _titleTxt;
        public BitmapTextNode _btnName;

        /// <summary>
        /// The body reads _btnName, _closeBtn and _shareBtn, so InitializeComponents must already
        /// have assigned them by the time it runs.
        /// </summary>
        public NInRowPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            _btnName.TextLineRenderer.Text = AppResources.Popups_btnName_Share;
            _closeBtn.Clicked += () => DoClose(SharingPopupResult.Cancel);

            _shareBtn.Clicked += () => DoClose(SharingPopupResult.Share);
        }

        /// <summary>
        /// A null icon leaves the popup unchanged. With autoScale the icon is scaled uniformly to
        /// the container width: a 200-wide container and a 400-wide icon give a scale of 0.5.
        /// Setting the origin at the icon centre and the position at the container centre then
        /// centres the icon in the container.
        /// </summary>
        public NInRowPopup WithIcon(AbstractNode iconNode, bool autoScale = true)
        {
            if (iconNode != null)
            {
                _icon = iconNode;
                _iconContainer.AddChild(_icon);
                if (autoScale)
                {
                    var scale = (float) _iconContainer.BoundingRect.Width/(float) iconNode.BoundingRect.Width;
                    iconNode.TransformModel.Scale = new Vector2D(scale, scale);
                }

                iconNode.TransformModel.Origin = new Vector2D(iconNode.BoundingRect.Width/2f,
                    iconNode.BoundingRect.Height/2f);
                iconNode.TransformModel.Position = new Vector2D(_iconContainer.BoundingRect.Width/2f,
                    _iconContainer.BoundingRect.Height/2f);
            }

            return this;
        }

        public NInRowPopup WithCountInTitle(int count)
        {
            _titleTxt.TextLineRenderer.Text = string.Format(AppResources.Popups_sceneFiveOfaKindPopup_titleTxt0, ToNumberString(count));
            return this;
        }

        /// <summary>
        /// Only 6 to 10 get their own word; 5 and every other value, such as 4 or 12, fall back to
        /// the Five text.
        /// </summary>
        private string ToNumberString(int number)
        {
            switch (number)
            {
                case 6:
                    return AppResources.Popups_title_Six;
                case 7:
                    return AppResources.Popups_title_Seven;
                case 8:
                    return AppResources.Popups_title_Eight;
                case 9:
                    return AppResources.Popups_title_Nine;
                case 10:
                    return AppResources.Popups_title_Ten;
                default:
                    return AppResources.Popups_title_Five;
            }
        }

        /// <summary>
        /// The icon is removed from the container before the base teardown runs.
        /// </summary>
        protected override void OnDeinitialize()
        {
            _iconContainer.RemoveChild(_icon);
            base.OnDeinitialize();
        }

        /// <summary>
        /// Every behavior type is supported except those that the TypeExtensions check matches
        /// against TrackLandscapeBehavior.
        /// </summary>
        public override bool IsBehaviorSupported<TSceneBehavior>()
        {
            return !SYDENOR.Common.Utils.TypeExtensions.IsAssignableFrom(typeof (TSceneBehavior), typeof (TrackLandscapeBehavior));
        }

        /// <summary>
        /// Auto-closing goes through Cancel, not through the close button's Clicked handler.
        /// </summary>
        public void AutoClose()
        {
            Cancel();
        }
        
        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void ShareBtn_NoSoundHover()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void ShareBtn_YesSoundHover()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void ShareBtn_Up()
        {
            _shareBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        /// <summary>
        /// BtnName is looked up inside the share button rather than the whole scene, and the base
        /// call comes after all the lookups.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>(@"CloseBtn");
            _iconContainer = _sceneObject.FindById<ControlNode>(@"IconContainer");
            _shareBtn = _sceneObject.FindById<ButtonNode>(@"ShareBtn");
            _t1 = _sceneObject.FindById<BitmapTextNode>(@"t1");
            _titleTxt = _sceneObject.FindById<BitmapTextNode>(@"TitleTxt");
            _btnName = _shareBtn.FindById<BitmapTextNode>(@"BtnName");
            base.InitializeComponents();
        }
    }
}
