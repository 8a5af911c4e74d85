/*
 * Describes a run of 5 to 10 in a row for sharing, with coins, subgame id and icon id. The run
 * length chooses the reported sharing event once, during construction.
 */
using System;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class NInRowSharing : SharingBase
	{
		private readonly SharingEvent _sharingEvent;
		private readonly int _rows;
		public readonly double Coins;
		public int SubgameId;
		public int IconId;

		public NInRowSharing(long coins, int subgameId, int iconId, int rows)
		{
			Coins = coins;
			SubgameId = subgameId;
			IconId = iconId;
			_rows = rows;
			_sharingEvent = GetShareEvent(rows);
		}

		/// <summary>
		/// Chains with 0 coins so the event is still chosen, then replaces Coins with the double
		/// value, which a readonly field allows inside a constructor.
		/// </summary>
		public NInRowSharing(double coins, int subgameId, int iconId, int rows)
			: this(0L, subgameId, iconId, rows)
		{
			Coins = coins;
		}

		public int Rows { get { return _rows; } }

		public override SharingEvent Event { get { return _sharingEvent; } }

		/// <summary>
		/// Maps 5 to FiveInRow through 10 to TenInRow; any other count, such as 4, throws
		/// ArgumentOutOfRangeException, so construction fails.
		/// </summary>
		private SharingEvent GetShareEvent(int rows)
		{
			switch (rows)
			{
				case 5:
					return SharingEvent.FiveInRow;
				case 6:
					return SharingEvent.SixInRow;
				case 7:
					return SharingEvent.SevenInRow;
				case 8:
					return SharingEvent.EightInRow;
				case 9:
					return SharingEvent.NineInRow;
				case 10:
					return SharingEvent.TenInRow;
				default:
					throw new ArgumentOutOfRangeException("rows");
			}
		}
	}
}
