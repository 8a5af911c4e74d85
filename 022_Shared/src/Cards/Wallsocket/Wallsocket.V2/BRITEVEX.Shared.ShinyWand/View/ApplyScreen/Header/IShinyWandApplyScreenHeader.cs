/*
 * Header contract of the apply screen. The logo image, a float progress value and its text label
 * are each set on their own.
 */
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Header
{
    public interface IShinyWandApplyScreenHeader : IPresenterView
    {
        void SetLogo(ImageStreamNode logo);
        void SetProgress(float progress);
        void SetProgressText(string progressText);
    }
}
