/*
 * Plain data for a wall post: target user, title, picture and link URLs, caption, description and
 * action.
 */
using System;
using SYDENOR.Common.Misc;
using SYDENOR.Common.Network;

namespace SYDENOR.Common.SocialNetwork
{
	public class PostToWallMessage
	{
		public string UserId;
		public string Title;
		public string PictureUrl;
		public string LinkUrl;
		public string Caption;
		public string Description;
		public string Action;
	}
}
