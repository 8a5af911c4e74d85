/*
 * Starts a new album round when the controller starts, by sending StartNewAlbumRound to
 * SM.AlbumRecompletion through the command proxy with a context built from the view context. It
 * shows no view of its own. It completes with Close only after the command's task has finished.
 */
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AlbumRecompletion.API.Restart;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.InApp.Views;

namespace BRITEVEX.Shared.InApp
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	public class RestartAlbumInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
	{
		private readonly GenericCommandProxy _commandProxy;

		public RestartAlbumInAppController(
			UIFactory uiFactory,
			IOverlayFactory overlayFactory,
			GenericCommandProxy commandProxy
			) : base(uiFactory, overlayFactory)
		{
			_commandProxy = commandProxy;
		}

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			var restartAlbumContext = new RestartAlbumContext(ViewContext);
			await _commandProxy.Execute("SM.AlbumRecompletion", "StartNewAlbumRound", restartAlbumContext);
			Complete(InAppPopupResult.Close);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}
	}
}
