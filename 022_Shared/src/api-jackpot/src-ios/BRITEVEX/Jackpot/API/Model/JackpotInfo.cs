/*
 * Mutable description of one jackpot: its identity, pools, kind and enabled flag.
 */
namespace BRITEVEX.Jackpot.API.Model
{
	public class JackpotInfo
	{
		public long Id;
		public string Name;
		public JackpotPool[] Pools;
		public long Timestamp;
		public JackpotKind JackpotKind;
		public bool IsEnabled;
	}
}
