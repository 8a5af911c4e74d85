/*
 * Preloads the Sloto Cards dynamic icon images. It asks the URL resolver for the pending icons,
 * then starts one load for the enabled URL and one for the locked URL of each icon. Every load
 * goes through the same TaskQueuer, built with 1, into the shared WebImageLoader. Load returns
 * false on cancellation and otherwise true once all loads finish.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Network;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
	public class SlotoCardsDynamicIconLoader : ISlotoCardsDynamicIconLoader
	{
		private readonly ISlotoCardsDynamicIconUrlResolver _urlResolver;
		private readonly WebImageLoader _webImageLoader;
		private readonly TaskQueuer _queuer = new TaskQueuer(1);
		
		public SlotoCardsDynamicIconLoader(
			ISlotoCardsDynamicIconUrlResolver urlResolver, 
			WebImageLoader webImageLoader)
		{
			_urlResolver = urlResolver;
			_webImageLoader = webImageLoader;
		}

		public async Task<bool> Load(CancellationToken token)
		{
			var pendingIconsInfo = await _urlResolver.Resolve();
			
			// Cancellation is checked only after the resolver returns; a cancel at this point
			// returns false before any image load starts.
			if (token.IsCancellationRequested)
			{
				return false;
			}
			
			var tasks = new List<Task<bool>>();
			
			foreach (var iconInfo in pendingIconsInfo.Icons)
			{
				tasks.Add(LoadIconForUrl(iconInfo.EnabledIconUrl, token));
				tasks.Add(LoadIconForUrl(iconInfo.LockedIconUrl, token));
			}
			
			// LoadIconForUrl yields true whenever its load completes, so the result is true unless
			// a load throws; with no icons, All over an empty array is also true.
			return (await Task.WhenAll(tasks)).All(p => p);
		}

		private async Task<bool> LoadIconForUrl(string url, CancellationToken token)
		{
			await _queuer.PerformInQueue(() => _webImageLoader.LoadInQueue(url, token), token);
			return true;
		}
	}
}
