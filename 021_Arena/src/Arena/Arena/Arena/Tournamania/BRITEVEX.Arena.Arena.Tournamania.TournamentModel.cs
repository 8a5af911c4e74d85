/*
 * Plain data for one tournament entry: My is true when Place is zero or more, and
 * UnlockedFromLevel is the lowest unlock level among Machines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;

namespace BRITEVEX.Arena.Arena.Tournamania
{
	public class TournamentModel
	{
		public bool My
		{
			get { return Place >= 0; }
		}

		public int UnlockedFromLevel
		{
			// Min throws on an empty list, so this relies on Machines holding at least one item,
			// as TournamentModelBuilder ensures.
			get { return Machines.Min(m => m.GameModel.UnlockedFromLevel); }
		}

		public int Place;
		public string Name;
		public long Prize;
		public int Players;
		public int PlayersTotal;
		public long Ttf;
		public long Duration;
		public TimeSpan TimeToFinish;
		public List<GameIconViewModel> Machines;
	}
}
