using Evtero.Media;

namespace Evtero.Content
{
	/// <summary>
	/// What a type reader reads with besides the stream (the newer readers' form): the game (its platform's decoders
	/// and graphics device), the content manager it reads for (null when it reads for none) and the image decoder
	/// (null: the platform's).
	/// </summary>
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

		/// <summary>The image decoder given, else the platform's; null when there is neither.</summary>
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
