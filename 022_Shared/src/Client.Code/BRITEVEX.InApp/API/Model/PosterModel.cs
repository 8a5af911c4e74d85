/*
 * Pairs a lobby banner with an optional in-app message. With a message it is an InApp poster that
 * takes its group and its rotation (Rotation × 1000, so 7 gives 7000) from the message. Without
 * one it is a Game poster in group 0 with a rotation of 5000.
 */
using BRITEVEX.InApp.API.Common;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.InApp.API.Model
{
	public class PosterModel
	{
		private const int DefaultRotationTime = 5000;

		public readonly ILobbyBanner Banner;
		public readonly UserMessageModel Poster;
		public readonly int RotationTime;
		public readonly PosterType Mode;
		public readonly int Group;
		public int Index;

		public PosterModel(ILobbyBanner banner) : this(banner, null)
		{
			Index = 0;
		}

		public PosterModel(ILobbyBanner banner, UserMessageModel poster)
		{
			Banner = banner;
			Poster = poster;
			RotationTime = poster == null ? DefaultRotationTime : 1000 * poster.Rotation;
			Mode = poster == null ? PosterType.Game : PosterType.InApp;
			Group = poster == null ? 0 : poster.Data.Group;
		}

		public GameModel GameModel;

		/// <summary>
		/// Group 2 and Index 3 give 23, so ids stay distinct only while Index stays between 0 and
		/// 9.
		/// </summary>
		public int Id => Group * 10 + Index;
	}
}
