/*
 * Completes Result with true on the first click of the popup's start button, found by id. The
 * handler unsubscribes and disables the button before completing, so later clicks cannot complete
 * the task twice.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace NewMinigameEngine.Helpers
{
	public class StartPopupHandler
	{
		private readonly AbstractButton _startBtn;
		private readonly TaskCompletionSource<bool> _taskCompletionSource = new TaskCompletionSource<bool>();

		public StartPopupHandler(SceneObject popup, string startButtonId)
		{
			_startBtn = popup.ById<AbstractButton>(startButtonId);

			_startBtn.Clicked += StartBtnClicked;
		}

		public Task<bool> Result { get { return _taskCompletionSource.Task; } }

		private void StartBtnClicked()
		{
			_startBtn.Clicked -= StartBtnClicked;

			_startBtn.IsTouchable = false;

			_taskCompletionSource.SetResult(true);
		}
	}
}
