namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Machines.Controllers.Events;
	using Machines.Networking.Model;
	using Evtero;
	using Evtero.Actions;
	using Evtero.Scene;
	using Evtero.SceneV2.Widgets;
	using SYDENOR.Common.UI;

	/// <summary>
	/// The scatter minigame popup.
	/// </summary>
	public abstract class ScatterMinigamePopup : Popup<SpinMiniGameWinResponse>
	{
		#region Fields

		/// <summary>
		/// The root scene object.
		/// </summary>
		protected readonly SceneObject RootSceneObject;

		/// <summary>
		/// The _buttons.
		/// </summary>
		protected readonly List<Button> Buttons;

		/// <summary>
		/// The field unselected buttons.
		/// </summary>
		protected List<Button> UnselectedButtons;

		/// <summary>
		/// The _pressed button.
		/// </summary>
		protected Button PressedButton;

		/// <summary>
		/// The _init response.
		/// </summary>
		protected SpinResponseEx InitResponse;

		/// <summary>
		/// The _minigame result.
		/// </summary>
		protected SpinMiniGameWinResponse MiniGameResult;

		/// <summary>
		/// The field click _results.
		/// </summary>
		protected List<SpinMiniGameWinResponse> ClickResults;

		/// <summary>
		/// The _picks.
		/// </summary>
		protected int Picks;

		/// <summary>
		/// The field current pick.
		/// </summary>
		protected int CurrentPick;

		/// <summary>
		/// The _minigame requestor component.
		/// </summary>
		protected ScatterMinigameRequestorComponent _minigameRequestorComponent;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ScatterMinigamePopup"/> class.
		/// </summary>
		/// <param name="rootSceneObject">
		/// The root scene object.
		/// </param>
		public ScatterMinigamePopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			this.RootSceneObject = rootSceneObject;
			this.Buttons = new List<Button>();
			this.UnselectedButtons = new List<Button>();
			this.ClickResults = new List<SpinMiniGameWinResponse>();

			// Build list of buttons
			// Subscribe to button events
			int currentIndex = 0;
			Button button;
			do
			{
				button = this.RootSceneObject.BFSearch<Button>($"item_{currentIndex++}");
				this.Buttons.Add(button);
				this.UnselectedButtons.Add(button);
				var btnToAssignPressed = button;
				button.Clicked += () => this.PressedButton = btnToAssignPressed;
				button.Clicked += this.ButtonClicked;
				button = this.RootSceneObject.BFSearch<Button>($"item_{currentIndex}");
			}
			while (button != null);
		}

		#endregion

		#region Abstract Methods

		/// <summary>
		/// The process button click.
		/// </summary>
		/// <param name="clickResult">
		/// The click result.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		protected abstract Task ProcessButtonClick(SpinMiniGameWinResponse clickResult);

		/// <summary>
		/// The process finish sequence.
		/// </summary>
		/// <param name="clickResults">
		/// The click results.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		protected abstract Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults);

		/// <summary>
		/// The configure popup components.
		/// </summary>
		/// <param name="response">
		/// The response.
		/// </param>
		protected abstract void ConfigurePopupComponents(SpinResponseEx response);

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// The with params.
		/// </summary>
		/// <param name="response">
		/// The response.
		/// </param>
		/// <param name="minigameRequestorComponent">
		/// The minigame requestor component.
		/// </param>
		/// <param name="picks">
		/// The picks.
		/// </param>
		/// <returns>
		/// The <see cref="Popup"/>.
		/// </returns>
		public ScatterMinigamePopup WithParams(SpinResponseEx response, ScatterMinigameRequestorComponent minigameRequestorComponent, int picks = 1)
		{
			this.InitResponse = response;
			this.Picks = picks;
			this._minigameRequestorComponent = minigameRequestorComponent;
			this.ConfigurePopupComponents(this.InitResponse);
			return this;
		}
		#endregion

		#region Methods

		/// <summary>
		/// The set multiple textboxes text.
		/// </summary>
		/// <param name="texts">
		/// The texts.
		/// </param>
		/// <param name="format">
		/// The format.
		/// </param>
		/// <param name="value">
		/// The value.
		/// </param>
		protected static void SetMultipleTextboxesText(IEnumerable<TextSceneObject> texts, string format, object value)
		{
			foreach (TextSceneObject t in texts)
			{
				t.Text = string.Format(format, value);
			}
		}

		/// <summary>
		/// The done.
		/// </summary>
		protected void Done()
		{
			this.DoClose(this.MiniGameResult);
		}

		/// <summary>
		/// The on back button.
		/// </summary>
		protected override void OnBackButton()
		{
			this.DispatchBackToArenaEvent();
		}

		/// <summary>
		/// The dispatch back to arena event.
		/// </summary>
		private void DispatchBackToArenaEvent()
		{
			this._minigameRequestorComponent.DispatchBubblingEvent(BackToArenaEvent.Default);
		}

		/// <summary>
		/// The button clicked.
		/// </summary>
		protected virtual async void ButtonClicked()
		{
			this.CurrentPick++;
			this.UnselectedButtons.Remove(this.PressedButton);
			this.PressedButton.IsTouchable = false;
			foreach (var b in this.UnselectedButtons)
			{
				b.IsTouchable = false;
			}

			var clickResult = await this._minigameRequestorComponent.DoRequest(this.Buttons.IndexOf(this.PressedButton));
			if (clickResult != null)
			{
				this.ClickResults.Add(clickResult);
				this.MiniGameResult = clickResult;

				// Process concrete button, i. e. spawn props, animations on button etc.
				await this.ProcessButtonClick(clickResult);

				// If minigame is over
				if (this.CurrentPick == this.Picks)
				{
					await this.EndMinigame(this.ClickResults);
				}
				else
				{
					foreach (var button in this.UnselectedButtons)
					{
						button.IsTouchable = true;
					}
				}
			}
			else
			{
				this.Done();
			}
		}

		/// <summary>
		/// The wrap action with task.
		/// </summary>
		/// <param name="action">
		/// The action.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		protected Task WrapActionWithTask(AbstractIntervalAction action)
		{
			var taskSource = new TaskCompletionSource<Unit>();
			if (action != null)
			{
				System.Action lambda = null;
				lambda = () =>
				{
					action.Done -= lambda;
					taskSource.SetResult(Unit.Nothing);
				};
				action.Done += lambda;
			}
			else
			{
				taskSource.SetResult(Unit.Nothing);
			}

			return taskSource.Task;
		}

		/// <summary>
		/// The end minigame.
		/// </summary>
		/// <param name="clickResults">
		/// The click results.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/>.
		/// </returns>
		protected virtual async Task EndMinigame(List<SpinMiniGameWinResponse> clickResults)
		{
			this.MiniGameResult = this.ClickResults.LastOrDefault();

			// Sequentially process all clicks
			await this.ProcessFinishSequence(clickResults);
			this.Done();
		}
		/// <summary>
		/// The dispose.
		/// </summary>
		/// <param name="disposing">
		/// The disposing.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				this.ContentManager.UnLoad();
			}
		}

		#endregion
	}
}
