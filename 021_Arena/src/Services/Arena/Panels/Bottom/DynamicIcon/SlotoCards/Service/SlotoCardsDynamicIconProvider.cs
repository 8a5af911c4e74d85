/*
 * Provides scene nodes for Sloto Cards album icons. The URL resolver decides, per album id,
 * whether icon info exists. GetIcon wraps the locked or enabled URL in a WebImageNode that loads
 * through the WebImageLoader passed in.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
	using Game = Evtero.Game;
	public class SlotoCardsDynamicIconProvider : ISlotoCardsDynamicIconProvider
	{
		private readonly Game _game;
		private readonly ISlotoCardsDynamicIconUrlResolver _urlResolver;
		private readonly WebImageLoader _loader;

		public SlotoCardsDynamicIconProvider(
			Game game, 
			ISlotoCardsDynamicIconUrlResolver urlResolver, 
			WebImageLoader loader)
		{
			_game = game;
			_urlResolver = urlResolver;
			_loader = loader;
		}

		public async Task<bool> CanProvide(int albumId)
		{
			// An album can be provided exactly when the resolver returns non-null info for its id.
			return await _urlResolver.ResolveForId(albumId) != null;
		}

		public async Task<AbstractNode> GetIcon(int albumId, bool locked)
		{
			var info = await _urlResolver.ResolveForId(albumId);
			// Unknown album ids give null instead of a node, which matches CanProvide returning
			// false for them.
			if (info == null)
			{
				return null;
			}

			var url = locked ? info.LockedIconUrl : info.EnabledIconUrl;
			return CreateSceneObject(url);
		}

		private AbstractNode CreateSceneObject(string url)
		{
			return new WebImageNode(_game, _loader, true) { Url = url };
		}
	}
}
