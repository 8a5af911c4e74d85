/*
 * Web image node for a user avatar; setting the model loads a URL sized to the node's current
 * bounds, and null clears the URL.
 */
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI.Controls.V3;

namespace SYDENOR.Common.UI.Controls
{
	public class UserAvatarImageNode : WebImageNode
	{
		private UserAvatarModel _avatarModel;

		public UserAvatarImageNode(Game game, WebImageLoader webImageLoader, bool loadInQueue = true)
			: base(game, webImageLoader, loadInQueue)
		{
		}

		public UserAvatarModel AvatarModel
		{
			get { return _avatarModel; }
			set
			{
				_avatarModel = value;
				// Bounds are read at assignment time, so resizing later does not request a new
				// size.
				Url = value != null ? value.GetUserAvatarUri(BoundingRect.Width, BoundingRect.Height) : null;
			}
		}
	}
}
