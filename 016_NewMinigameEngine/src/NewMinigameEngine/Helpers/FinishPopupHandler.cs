/*
 * Turns a finish popup's close click into an awaitable result. Result completes with the share
 * checkbox's Down state at the moment of the click.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace NewMinigameEngine.Helpers
{
	public class FinishPopupHandler
	{
		private readonly AbstractButton _closeBtn;
		private readonly CheckBox _checkBox;
		private readonly TaskCompletionSource<bool> _taskCompletionSource = new TaskCompletionSource<bool>();

		public FinishPopupHandler(SceneObject popup, string closeButtonId, string shareCheckboxId)
		{
			_checkBox = popup.ById<CheckBox>(shareCheckboxId);
			_closeBtn = popup.ById<AbstractButton>(closeButtonId);

			_closeBtn.Clicked += CloseBtnClicked;
		}

		public Task<bool> Result { get { return _taskCompletionSource.Task; } }

		private void CloseBtnClicked()
		{
			// Unsubscribing and disabling the button first stop a second click from calling
			// SetResult again, which would throw on an already completed task.
			_closeBtn.Clicked -= CloseBtnClicked;

			_closeBtn.IsTouchable = false;

			_taskCompletionSource.SetResult(_checkBox.Down);
		}
	}
}
