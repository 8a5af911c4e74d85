/*
 * Plays the club arena's tutorial videos of the Lucy view, which are a welcome video and scripted
 * sequences for the Benefits and LearnHow pages, inside VideoLucyContainer. Each page sequence
 * runs as an async flow tied to the CancellationTokenSource in _pageTutorialTokenSource, and that
 * field being non-null means a flow is running. If another page is requested mid-flow, its start
 * method is queued on PageTutorialCompleted and the running flow is cancelled. The flow's finally
 * block raises that event, which first runs the old flow's completion handler (dispose token, mark
 * shown) and then the queued start. Gamer settings flags record which tutorials were already
 * shown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SYDENOR.Common.Controllers.Infra;
using XLog;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.SlotoClub.ClubArena.UI;



namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	public class SlotoClubArenaTutorialController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase
	{
		/// <summary>
		/// Delay in milliseconds between scenes, measured against the view's FramePulse by
		/// GameTimer.Wait.
		/// </summary>
		private const int PauseBetweenScenes = 2000;
		
		private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubArenaTutorialController");
		
		private readonly IGamerSettings _gamerSettings;
		private readonly IRemoteAssetsHandler _assetsHandler;
		
		/// <summary>
		/// Both events start with empty handlers, so they can be raised without a null check.
		/// </summary>
		public event Action<SlotoClubArenaPage> BlinkArenaMenuItem = a =>{};
		public event Action PageTutorialCompleted = () => {};
		
		public ContainerNode StaticLucyContainer;
		public ContainerNode VideoLucyContainer;
		
		private SlotoClubArenaTutorialLucy _tutorialLucy;
		private CancellationTokenSource _pageTutorialTokenSource;
		private SlotoClubArenaPage _currentActiveTutorial;
		
		/// <summary>
		/// True from Start*PageTutorial until RemovePageTutorialToken, so it holds for any running
		/// page flow, including one of the same page.
		/// </summary>
		private bool IsOtherPageTutorialActive => _pageTutorialTokenSource != null;
		
		public override bool HasFastInitialization => true;
		
		public SlotoClubArenaTutorialController (UIFactory uiFactory, IOverlayFactory overlayFactory, IGamerSettings gamerSettings, IRemoteAssetsHandler assetsHandler)
			: base(uiFactory, overlayFactory)
		{
			_gamerSettings = gamerSettings;
			_assetsHandler = assetsHandler;
		}
		
		protected override void OnInitialize ()
		{
			// Without the remote assets _tutorialLucy stays null, and every public tutorial method
			// then returns at once.
			if (!_assetsHandler.IsAssetsAvailable("sloto_club_arena_tutorial")) return;
			
			StaticLucyContainer.Visible = false;
			VideoLucyContainer.Visible = true;
			
			_tutorialLucy = UIFactory.CreateAndInitialize<SlotoClubArenaTutorialLucy>();
			
			_tutorialLucy.LucyVideo_Static();
			VideoLucyContainer.AddChild(_tutorialLucy);
		}

		protected override void OnStart ()
		{
		}
		#region Tutorial Public Methods
		
		public void ShowPageTutorial (SlotoClubArenaPage page)
		{
			if (_tutorialLucy == null) return;
			
			switch (page) {
				case SlotoClubArenaPage.Benefits:
					ShowBenefitsPageTutorial();
					break;
				case SlotoClubArenaPage.LearnHow:
					ShowLearnHowPageTutorial();
					break;
				case SlotoClubArenaPage.Rules:
					ShowRoolsPageTutorial();
					break;
			}
		}

		/// <summary>
		/// async void, so callers cannot await it; the settings flag is cleared before the video
		/// starts so the welcome tutorial is not offered again.
		/// </summary>
		public async void ShowWelcomeClubTutorial ()
		{
			if (_tutorialLucy == null) return;
			
			CancelCurrentTutorial();
			// After the welcome video, both page tutorials count as already shown and will not
			// run.
			MarkPageTutorialsCanceled();
			
			_gamerSettings.ShowWelcomeClubTutorial.Value = false;
			await PlayTutorialScene(ClubArenaTutorialType.LucyWelcomeClubVideo);
		}
		
		#endregion

		#region Tutorial Scenario and as Animation Flow Control
		
		private void MarkPageTutorialsCanceled ()
		{
			_gamerSettings.SlotoClubArenaBenefitsTutorialWasShown.Value = true;
			_gamerSettings.SlotoClubArenaLearnHowTutorialWasShown.Value = true;
		}
		
		private void ShowBenefitsPageTutorial ()
		{
			// An already shown tutorial still cancels whatever flow is running, so switching to
			// this page stops the other page's sequence.
			if (_gamerSettings.SlotoClubArenaBenefitsTutorialWasShown.Value) {
				CancelCurrentTutorial();
				return;
			}
			
			if (IsOtherPageTutorialActive) {
				// The start is deferred until the cancelled flow's finally raises
				// PageTutorialCompleted; its completion handler was subscribed earlier, so it runs
				// first and clears the old token before this start creates a new one.
				PageTutorialCompleted += StartBenefitsPageTutorial;
				CancelCurrentTutorial();
			} else {
				StartBenefitsPageTutorial();
			}
		}
		
		private void ShowLearnHowPageTutorial ()
		{
			if (_gamerSettings.SlotoClubArenaLearnHowTutorialWasShown.Value) {
				CancelCurrentTutorial();
				return;
			}
			
			if (IsOtherPageTutorialActive) {
				PageTutorialCompleted += StartLearnHowPageTutorial;
				CancelCurrentTutorial();
			} else {
				StartLearnHowPageTutorial();
			}
		}
		
		/// <summary>
		/// The Rules page has no sequence of its own and only stops a running one.
		/// </summary>
		private void ShowRoolsPageTutorial ()
		{
			CancelCurrentTutorial();
		}
		
		private void StartBenefitsPageTutorial()
		{
			// Unsubscribing first makes a queued start run only once.
			PageTutorialCompleted -= StartBenefitsPageTutorial;
			
			_currentActiveTutorial = SlotoClubArenaPage.Benefits;
			
			_pageTutorialTokenSource = new CancellationTokenSource();
			ShowBenefitsPageTutorialFlow(_pageTutorialTokenSource.Token);
			// Subscribed after the flow starts; a delegate invocation in progress uses its old
			// handler list, so a start run from PageTutorialCompleted does not also trigger this
			// handler in the same raise.
			PageTutorialCompleted += OnBenefitsPageTutorialCompleted;
		}
		
		private void OnBenefitsPageTutorialCompleted()
		{
			RemovePageTutorialToken();
			
			PageTutorialCompleted -= OnBenefitsPageTutorialCompleted;
			
			_gamerSettings.SlotoClubArenaBenefitsTutorialWasShown.Value = true;
		}
		
		private void StartLearnHowPageTutorial ()
		{
			PageTutorialCompleted -= StartLearnHowPageTutorial;
			
			_currentActiveTutorial = SlotoClubArenaPage.LearnHow;
			
			_pageTutorialTokenSource = new CancellationTokenSource();
			ShowLearnHowPageTutorialFlow(_pageTutorialTokenSource.Token);
			PageTutorialCompleted += OnLearnHowPageTutorialCompleted;
		}
		
		private void OnLearnHowPageTutorialCompleted()
		{
			RemovePageTutorialToken();
			
			PageTutorialCompleted -= OnLearnHowPageTutorialCompleted;
			
			_gamerSettings.SlotoClubArenaLearnHowTutorialWasShown.Value = true;
		}
		
		private void RemovePageTutorialToken()
		{
			if (IsOtherPageTutorialActive) {
				_pageTutorialTokenSource.Dispose();
				_pageTutorialTokenSource = null;
			}
		}
		
		/// <summary>
		/// Cancellation is only checked between steps, because PlayTutorialScene takes no token, so
		/// a cancel takes effect once the current video finishes; the finally block raises
		/// PageTutorialCompleted on both completion and cancellation.
		/// </summary>
		private async void ShowBenefitsPageTutorialFlow (CancellationToken cancellationToken)
		{
			try {
				cancellationToken.ThrowIfCancellationRequested();
				await PlayTutorialScene(ClubArenaTutorialType.LucyFirstVideo);
				cancellationToken.ThrowIfCancellationRequested();
				await PlayTutorialScene(ClubArenaTutorialType.LucySecondVideo);
				cancellationToken.ThrowIfCancellationRequested();
				// Uses the view created by the last PlayTutorialScene, since each scene replaces
				// _tutorialLucy.
				await GameTimer.Wait(PauseBetweenScenes, _tutorialLucy.FramePulse, cancellationToken);
				cancellationToken.ThrowIfCancellationRequested();
				
				// Blinks the LearnHow menu item before the third video.
				BlinkArenaMenuItem(SlotoClubArenaPage.LearnHow);
				
				await PlayTutorialScene(ClubArenaTutorialType.LucyThirdVideo);
			} catch (OperationCanceledException) {
				Log.Debug(LogCategory.Feature, "SlotoClub: SlotoClubArena benefits tutorial was canceled");
			} finally {
				PageTutorialCompleted();
			}
		}
		
		private async void ShowLearnHowPageTutorialFlow (CancellationToken cancellationToken)
		{
			try {
				cancellationToken.ThrowIfCancellationRequested();
				await GameTimer.Wait(PauseBetweenScenes, _tutorialLucy.FramePulse, cancellationToken);
				
				cancellationToken.ThrowIfCancellationRequested();
				BlinkArenaMenuItem(SlotoClubArenaPage.Rules);
				
				cancellationToken.ThrowIfCancellationRequested();
				await PlayTutorialScene(ClubArenaTutorialType.LucyFourthVideo);
			} catch (OperationCanceledException) {
				Log.Debug(LogCategory.Feature, "SlotoClub: SlotoClubArena LearnHow tutorial was canceled");
			} finally {
				PageTutorialCompleted();
			}
		}
		
		/// <summary>
		/// Each scene removes and disposes the previous view and creates a new one for the scene
		/// index (int)type. It then posts "play", and the flows await the returned task.
		/// </summary>
		private Task PlayTutorialScene (ClubArenaTutorialType type)
		{
			if (_tutorialLucy != null) {
				VideoLucyContainer.RemoveChild(_tutorialLucy);
				_tutorialLucy.Dispose();
			}
			_tutorialLucy = UIFactory.Create<SlotoClubArenaTutorialLucy, MultiSceneResourceAttribute>(true, (int)type);
			
			_tutorialLucy.LucyVideo_Static();
			VideoLucyContainer.AddChild(_tutorialLucy);
			return _tutorialLucy.LucyVideo.PostStateMachineEventAsync("play");
		}
		
		#endregion

		#region Tutorial Switch
		
		protected override void OnStop ()
		{
		}
		
		protected override void OnDispose ()
		{
			// Marks the running page tutorial as shown and drops its token before the handlers are
			// removed, because its completion handler will no longer run.
			CompleteCurrentPageTutorial();
			
			// Removing every handler means a flow still finishing after cancellation raises only
			// the empty default handler and cannot restart another tutorial.
			PageTutorialCompleted -= OnBenefitsPageTutorialCompleted;
			PageTutorialCompleted -= OnLearnHowPageTutorialCompleted;
			PageTutorialCompleted -= StartBenefitsPageTutorial;
			PageTutorialCompleted -= StartLearnHowPageTutorial;
			
			StaticLucyContainer.Visible = true;
			VideoLucyContainer.Visible = false;
			
			if (_tutorialLucy != null) {
				VideoLucyContainer.RemoveChild(_tutorialLucy);
			}
		}
		
		private void CancelCurrentTutorial ()
		{
			if (IsOtherPageTutorialActive) {
				_pageTutorialTokenSource.Cancel();
			}
		}
		
		/// <summary>
		/// Settings are set here directly because RemovePageTutorialToken has already cleared the
		/// token and the On*Completed handlers are removed right after.
		/// </summary>
		private void CompleteCurrentPageTutorial ()
		{
			if (IsOtherPageTutorialActive) {
				CancelCurrentTutorial();
				RemovePageTutorialToken();
				
				switch (_currentActiveTutorial) {
					case SlotoClubArenaPage.Benefits:
						_gamerSettings.SlotoClubArenaBenefitsTutorialWasShown.Value = true;
						break;
					case SlotoClubArenaPage.LearnHow:
						_gamerSettings.SlotoClubArenaLearnHowTutorialWasShown.Value = true;
						break;
				}
			}
		}
		
		#endregion
	}
}
