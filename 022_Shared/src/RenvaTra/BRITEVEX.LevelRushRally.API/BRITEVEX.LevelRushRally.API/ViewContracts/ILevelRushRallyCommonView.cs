/*
 * Shared container view that yields a bool and can be cancelled; it toggles activity and shows or
 * hides any class-typed partial view.
 */
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using Evtero.Scene.V3;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyCommonView : IContentViewWithResult<bool>, ICancellable
    {
        void SetActive(bool active);

        void ShowView<T>(T partialView) where T : class;

        void HideView<T>(T partialView) where T : class;
    }
}
