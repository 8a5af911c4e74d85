/*
 * Implements IStatusBarPresenter with members that do nothing, so calls have no effect.
 */
using BRITEVEX.Shared;

namespace BRITEVEX.Shared {
	public class StatusBarPresenterStub : IStatusBarPresenter {
		public void ShowStatusBar() {
		}

		public void HideStatusBar() {
		}

		public void UpdateConfig(int showDuration, bool hideOnTap) {
		}
	}
}
