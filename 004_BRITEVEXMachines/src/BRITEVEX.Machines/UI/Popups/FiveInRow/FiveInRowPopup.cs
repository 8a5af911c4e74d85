/*
 * Shows a popup with a caller-supplied icon and a count-based title, offering close or share. The
 * constructor finds each part by breadth-first search and tolerates any of them being missing. It
 * labels the share button and maps the close and share buttons to the two SharingPopupResult
 * values passed to DoClose. WithIcon and WithCountInTitle are chained setters, and Dispose takes
 * the added icon back out.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.UI.Popups.FiveInRow
{
    [SceneResource("Popups/SlotPopups/sceneFiveOfaKindPopup@.object", ScreenConstructor.SimpleControl)]
    public class FiveInRowPopup : Popup<SharingPopupResult>
    {
        private readonly SceneObject _iconContainer;
        private readonly SceneObject _titleTxt;
        private readonly Button _closeBtn;
        private readonly Button _shareBtn;
        /// <summary>
        /// Kept only so Dispose can remove the added icon from the container.
        /// </summary>
        private SceneObject _icon;

        public FiveInRowPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _iconContainer = _sceneObject.BFSearch<SceneObject>("IconContainer");
            _titleTxt = _sceneObject.BFSearch<SceneObject>("TitleTxt");
            _closeBtn = _sceneObject.BFSearch<Button>("CloseBtn");
            _shareBtn = _sceneObject.BFSearch<Button>("ShareBtn");

            var btnName = _shareBtn?.BFSearch<SceneObject>("BtnName");
            btnName?.ChangeText(AppResources.Popups_btnName_Share);
            if (_closeBtn != null)
                _closeBtn.Clicked += () => DoClose(SharingPopupResult.Close);
            if (_shareBtn != null)
                _shareBtn.Clicked += () => DoClose(SharingPopupResult.CloseAndShare);
        }

        public FiveInRowPopup WithIcon(SceneObject icon, bool autoScale = true)
        {
            // A null icon or a missing container leaves the popup unchanged and still returns it
            // for chaining.
            if (icon == null || _iconContainer == null)
                return this;

            _icon = icon;
            _iconContainer.AddChild(icon);
            var containerSize = _iconContainer.Model.Size;
            var iconSize = icon.Model.Size;
            // Scaling fits the container width only and is uniform: a 200-wide container and a
            // 100-wide icon give scale 2 on both axes, whatever the heights. A zero icon width
            // skips scaling so nothing is divided by zero.
            if (autoScale && iconSize.Width > 0)
            {
                var scale = (float)containerSize.Width / (float)iconSize.Width;
                icon.Model.Scale = new Vector2D(scale, scale);
            }

            // Putting the origin at the icon's unscaled centre and the position at the container's
            // centre centres the icon in the container.
            icon.Model.Origin = new Vector2D(iconSize.Width / 2f, iconSize.Height / 2f);
            icon.Model.Position = new Vector2D(containerSize.Width / 2f, containerSize.Height / 2f);
            return this;
        }

        public FiveInRowPopup WithCountInTitle(int count)
        {
            _titleTxt?.ChangeText(string.Format(AppResources.Popups_sceneFiveOfaKindPopup_titleTxt0, ToNumberString(count)));
            return this;
        }

        private static string ToNumberString(int number)
        {
            // Only 6 to 10 have their own word; every other count, including 5, 4, 11 or a
            // negative, falls back to the five text.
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

        protected override void Dispose(bool disposing)
        {
            // Detaches the caller-supplied icon before base disposal, so it does not remain a
            // child of this popup's container.
            if (disposing && _icon != null && _iconContainer != null)
            {
                _iconContainer.RemoveChild(_icon, ComponentRemoveMode.None);
                _icon = null;
            }

            base.Dispose(disposing);
        }
    }
}
