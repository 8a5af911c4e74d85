using System.Collections.Generic;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components
{
	/// <summary>
	/// Used for the icon replacement.
	/// </summary>
	public class IconReplacementComponent : SlotComponentBase
	{
		private const int AdditionalIconOffset = 10000;
		private const int ReelOffsetMultiplier = 100;
		private readonly Dictionary<int, int> _map;
		private readonly Dictionary<int, int> _reelsMap;

		public IconReplacementComponent()
		{
			_map = new Dictionary<int, int>();
			_reelsMap = new Dictionary<int, int>();
		}

		/// <summary>
		/// Adds icon replacement
		/// </summary>
		/// <param name="original">Original rsp icon</param>
		/// <returns>Generated icon Id to replace original one</returns>
		public int Replace(int original)
		{
			// Encode icon
			return _map[original] = AdditionalIconOffset + original;
		}

		/// <summary>
		/// Adds icon replacement
		/// </summary>
		/// <param name="original">Original rsp icon</param>
		/// <param name="reel">Reel to replace icon on</param>
		/// <returns>Generated icon Id to replace original one</returns>
		public int Replace(int original, int reel)
		{
			int icon = AdditionalIconOffset + original + ReelOffsetMultiplier * reel;

			return _reelsMap[GetComplexKey(original, reel)] = icon;
		}

		protected override void OnStart()
		{
			StateMachine.MakeRequest.ParamedEntered += MakeRequestEntered;
		}

		protected override void OnStop()
		{
			StateMachine.MakeRequest.ParamedEntered -= MakeRequestEntered;
		}

		private void MakeRequestEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (_map.Count == 0 && _reelsMap.Count == 0) return;

			for (var i = 0; i < current.ViewReels.Count; i++)
			{
				var reel = current.ViewReels[i];
				for (var j = 0; j < reel.Count; j++)
				{
					var icon = reel[j];
					int iconReplace;
					if (_map.TryGetValue(icon, out iconReplace) ||
					    _reelsMap.TryGetValue(GetComplexKey(icon, i), out iconReplace))
					{
						reel[j] = iconReplace;
					}
				}
			}
		}

		private static int GetComplexKey(int index, int reel)
		{
			return index | (reel << 16);
		}
	}
}
