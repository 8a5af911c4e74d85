/*
 * Opens album recompletion from an in-app message and then closes the message with Close. The
 * AlbumRecompletionV2 feature flag picks the branch. When it is on, the controller first asks
 * SM.SlotoCardsV2 for album statuses and then starts duplicate conversion for the current album.
 * When it is off, it runs OpenAlbumRecompletion with the InApp source trigger. In both branches,
 * Complete runs only after the chosen command's task finishes.
 */
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AlbumRecompletion.API;
using BRITEVEX.AlbumRecompletion.API.ConversionDuplicates;
using BRITEVEX.EventBusExtensions.Commands;
using SM.Segmentation.API;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.SlotoCardsV2.API.AlbumInfo;
using BRITEVEX.SlotoCardsV2.API.Model;

namespace BRITEVEX.Shared.InApp
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	public class ShowAlbumRecompletionInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
	{
		private readonly GenericCommandProxy _commandProxy;
		private readonly IFeatureProvider _featureProvider;

		public ShowAlbumRecompletionInAppController(
			UIFactory uiFactory,
			IOverlayFactory overlayFactory,
			GenericCommandProxy commandProxy,
			IFeatureProvider featureProvider) : base(uiFactory, overlayFactory)
		{
			_commandProxy = commandProxy;
			_featureProvider = featureProvider;
		}

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.AlbumRecompletionV2))
			{
				// The false argument and the command name are all this step passes to fetch the
				// album statuses.
				var albumInfoContext = new GetAlbumInfoContext(false);
				// The result is cast to CurrentAlbumInfo so that its CurrentAlbumId can seed the
				// conversion context.
				var currentAlbum = (CurrentAlbumInfo)await _commandProxy.Execute("SM.SlotoCardsV2", "GetAlbumsStatuses", albumInfoContext);
				var openAlbumContext = new ConversionDuplicatesContext(ViewContext, currentAlbum.CurrentAlbumId);
				await _commandProxy.Execute("SM.AlbumRecompletion", "StartConversionDuplicates", openAlbumContext);
			}
			else
			{
				// The InApp trigger tags the recompletion as opened from an in-app message rather
				// than another source.
				var openAlbumContext = new AlbumRecompletionContext(ViewContext, AlbumRecompletionSourceTrigger.InApp);
				await _commandProxy.Execute("SM.AlbumRecompletion", "OpenAlbumRecompletion", openAlbumContext);
			}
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
