/*
 * Shows an image popup for a feature: it creates the popup, locks the view context, shows a
 * loading overlay while the image loads, and opens the popup modally only if loading succeeded and
 * the token was not cancelled.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.EventBusExtensions.Events.FeatureInfo;
using SYDENOR.Common.View;
using BRITEVEX.Shared.FeatureInfoVideo.View;

namespace BRITEVEX.Shared.FeatureInfoVideo.Commands
{
	public class ShowFeatureInfoImageCommand : EventBusCommand<ShowFeatureInfoParams>
	{
		private readonly IOverlayFactory _overlayFactory;
		private readonly FeatureInfoPopupFactory _featureInfoPopupFactory;

		public ShowFeatureInfoImageCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
			IOverlayFactory overlayFactory,
			FeatureInfoPopupFactory featureInfoPopupFactory) : base(responseWithTopic, busService)
		{
			_overlayFactory = overlayFactory;
			_featureInfoPopupFactory = featureInfoPopupFactory;
		}

		protected override async Task ProcessCommand(ShowFeatureInfoParams param)
		{
			// An empty or null URL ends the command silently, before any popup is created.
			if (string.IsNullOrEmpty(param.Url))
			{
				return;
			}

			using (var popup = _featureInfoPopupFactory.CreateImageInfoPopup())
			{
				var lockedContext = await param.Context.Lock(param.Token);
				using (lockedContext)
				{
					// The token is checked after the lock is obtained, since it may have been
					// cancelled while waiting for it.
					if (param.Token.IsCancellationRequested)
					{
						return;
					}

					using (_overlayFactory.Show(lockedContext))
					{
						var isLoaded = await popup.SetImage(param.Url);
						if(!isLoaded || param.Token.IsCancellationRequested)
							return;
					
						await lockedContext.ShowModal(popup, param.Token);
					}
				}
			}
		}
	}
}
