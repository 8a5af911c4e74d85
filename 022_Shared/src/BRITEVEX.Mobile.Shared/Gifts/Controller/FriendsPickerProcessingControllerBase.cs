/*
 * Loads a list of friends, lets the user pick some in a popup, and runs an operation on the
 * selected friends. The result is the ids of friends that were processed. OnStart loads data
 * through the abstract LoadFriends under a loading overlay, then shows the picker or handles the
 * empty cases. OnProcessClicked is wired in OnInitialize and runs ProcessImpl on the selection.
 * Successful ids build up in ProcessedFriendIds until the popup closes or every applicable friend
 * has been processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Gifts.View.FriendsPicker;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Gifts.Controller {
	public abstract class FriendsPickerProcessingControllerBase: ControllerWithResultBase<string[]> {
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("FriendsPickerProcessingControllerBase");
		private readonly UIFactory _uiFactory;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly ExecutionStrategies _executionStrategies;
		protected FriendsPickerPopup Popup;
		/// <summary>
		/// A set, so a friend processed in more than one click is counted once when compared with
		/// _applicableFriendsCount.
		/// </summary>
		protected HashSet<string> ProcessedFriendIds = new HashSet<string>();
		/// <summary>
		/// Number of friends returned by LoadFriends; reaching it in ProcessedFriendIds finishes
		/// the controller early.
		/// </summary>
		private int _applicableFriendsCount;
		public bool ForTrigger;
		public bool SelectAll;

		protected FriendsPickerProcessingControllerBase(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, ExecutionStrategies executionStrategies) {
			_uiFactory = uiFactory;
			_loadingOverlayFactory = loadingOverlayFactory;
			_executionStrategies = executionStrategies;
		}

		protected override void OnInitialize() {
			Popup = _uiFactory.CreateAndInitialize<FriendsPickerPopup>();
			Popup.ProcessButtonClicked += OnProcessClicked;
		}

		protected override async void OnStart() {
			Tuple<FriendsPickerListModel[], int> result;
			using(_loadingOverlayFactory.Show(ViewContext)) {
				// Retries while there is no internet and yields null on a recoverable exception,
				// which the next check handles.
				result = await Exec.AsyncBlock(LoadFriends).With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, null, StopToken)).With(func => _executionStrategies.ReturnOnRecoverableException(func, null)).Build();

				if (result == null) {
					Log.Info(LogCategory.Feature | LogCategory.Api, "Unable Loading friends, becasue response is null");

					// 一回もダメっだた場合、問い合わせに行かない。募集中で正解。
					Complete(ProcessedFriendIds.ToArray());
					return;
				}

				// The controller may have stopped during the await, so it completes with an empty
				// result.
				if (!IsControllerAlive) {
					Complete(new string[0]);
					return;
				}

				FriendsPickerListModel[] data = result.Item1;
				_applicableFriendsCount = data.Length;
				if(data.Length > 0)
					Popup.SetPopupData(data, AppResources.Popups_bntName_Send, SelectAll);
			}

			// Continues on Popup.Game before showing any popup.
			await SwitchContext.To(Popup.Game);

			// Item2 separates having no friends at all from having friends with none applicable.
			// For example, an empty list with Item2 = 5 goes to OnNoFriendsToSent.
			if(_applicableFriendsCount == 0) {
				if(result.Item2 == 0) {
					await OnZeroFriends();
				} else {
					await OnNoFriendsToSent();
				} 
			} else {
				BeforePopupOpened();

				OperationResult<Unit> showResult = await ViewContext.Show(Popup, StopToken);
				// Other show results skip the OnPopupClosed hook, but Complete still runs below.
				if(showResult.IsCompleted || showResult.IsCancelled)
					OnPopupClosed();
			}

			Complete(ProcessedFriendIds.ToArray());
		}

		/// <summary>
		/// With ForTrigger set, no popup is shown for the empty cases.
		/// </summary>
		protected virtual Task OnZeroFriends() {
			if (ForTrigger)
				return TaskUtils.CompletedTask;
			return this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<AddFriendsPopup>());
		}

		protected virtual Task OnNoFriendsToSent() {
			if (ForTrigger)
				return TaskUtils.CompletedTask;
			return OnAreadySentToAllFriends();
		}

		protected override void OnStop() {
		}

		protected override void OnDispose() {
			// Popup is created in OnInitialize, so disposal relies on that having run.
			Popup.Dispose();
		}

		protected abstract Task<Tuple<FriendsPickerListModel[], int>> LoadFriends();

		protected async void OnProcessClicked() {
			FriendsPickerListModel[] selectedFriends = Popup.SelectedFriends.ToArray();

			// Cancelできないように Optionは未設定
			int processedFriends;
			// The locked context is passed to the overlay, the retry popup and both error popups.
			using(IViewContext lockedContext = await ViewContext.Lock()) {
				using(_loadingOverlayFactory.Show(lockedContext)) {
					// Every handled failure yields 0, so nothing is marked processed.
					processedFriends = await Exec.AsyncBlock(async () => await ProcessImpl(selectedFriends))
						.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, 0, StopToken))
						.With(func => _executionStrategies.IgnoreException<SocialNetworkException, int>(func, 0, ex => ex.ErrorType == SocialErrorType.OperationCancelled)) // 処理キャンセルは無視。まだ、送信していない人がリストに表示される
						.With(func => _executionStrategies.IgnoreException<ApiResponseException, int>(func, 0, ex => {
							ShowProcessApiErrorPopup(lockedContext, ex); // HTTP通信エラーはポップアップのみ。呼び出し側は続行。ゆえに無視
							return true;
						}))
						.With(func => _executionStrategies.ExecuteOnRecoverableException(func, () => ShowProcessErrorPopup(lockedContext), 0)) // タイムアウトは再試行して欲しいので、無視させない。
						.Build();
				}
			}

			// Any positive count marks the whole selection as processed. For example, 3 selected
			// and ProcessImpl returns 1, so all 3 ids are added.
			if (processedFriends > 0) {
				foreach (FriendsPickerListModel f in selectedFriends) {
					f.IsChecked = false; // 送信済みEvenになるため、立て消し
					ProcessedFriendIds.Add(f.Id);
				}
				Popup.UpdateProgress(ProcessedFriendIds);

				// For example, 10 applicable friends processed across several clicks reach 10
				// here, and the controller completes without waiting for the popup to close.
				if (ProcessedFriendIds.Count == _applicableFriendsCount) {
					await OnAreadySentToAllFriends();
					Complete(ProcessedFriendIds.ToArray());
				}
			}
		}

		/// <summary>
		/// Only whether the returned count is above zero matters to the caller.
		/// </summary>
		protected abstract Task<int> ProcessImpl(FriendsPickerListModel[] friends);
		protected abstract Task ShowProcessApiErrorPopup(IViewContext lockContext, ApiResponseException exception);	
		protected abstract Task ShowProcessErrorPopup(IViewContext lockedContext);

		protected virtual void BeforePopupOpened() {
		}

		protected virtual void OnPopupClosed() {
		}

		protected abstract Task OnAreadySentToAllFriends();
	}
}
