/*
 * Gives content readers a game, a content manager and an image provider. The game falls back to
 * the manager's game. The image provider falls back to the game platform's provider when none was
 * passed, and is null if there is no game either.
 */
using Evtero.Media;

namespace Evtero.Content
{
	public class ContentReaderSupport
	{
		private readonly IImageProvider _imageProvider;

		public ContentReaderSupport(Game game, ContentManager contentManager, IImageProvider imageProvider)
		{
			Game = game ?? (contentManager != null ? contentManager.Game : null);
			ContentManager = contentManager;
			_imageProvider = imageProvider;
		}

		public Game Game { get; private set; }

		public ContentManager ContentManager { get; private set; }

		public IImageProvider ImageProvider
		{
			get
			{
				if (_imageProvider != null)
					return _imageProvider;
				return Game == null ? null : Game.Platform.GetMediaProvider<IImageProvider>();
			}
		}
	}
}
