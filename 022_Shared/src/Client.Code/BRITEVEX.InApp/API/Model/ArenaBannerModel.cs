/*
 * Holds a lobby banner built from a linked list of posters that share one group, and raises events
 * when the banner is clicked or a new poster is shown. Click stores the touch point and bounds
 * before invoking subscribers, so handlers can read both from the banner.
 */
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.InApp.API.Model
{
	public class ArenaBannerModel : ArenaIconViewModel
	{
		private const int BannerRequiredSpace = 2;

		/// <summary>
		/// Both events start with an empty handler, so Invoke works even when nothing has
		/// subscribed.
		/// </summary>
		public event System.Action<UserMessageModel, ArenaBannerModel> BannerClicked = (a, b) => { };
		public readonly LinkedList<PosterModel> Posters;
		public readonly int Group;

		public event System.Action<UserMessageModel, UserMessageModel> PosterShown = (a, b) => { };
		public Point TouchPoint;
		public Rectangle Bounds;

		public ArenaBannerModel(LinkedList<PosterModel> posters, int group) : base(BannerRequiredSpace)
		{
			Posters = posters;
			Group = group;
		}

		public void Click(UserMessageModel poster, Vector2D touchPoint, Rectangle bounds)
		{
			Point.FromVector(ref touchPoint, ref TouchPoint);
			Bounds = bounds;
			BannerClicked.Invoke(poster, this);
		}

		public void ShowPoster(UserMessageModel current, UserMessageModel next)
		{
			PosterShown.Invoke(current, next);
		}
	}
}
