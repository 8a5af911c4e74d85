/*
 * Reads an int array stored under a key in a bonus response's additionalValues.
 */
using System;
using System.Linq;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public static class MiniGameExtensions
	{
		public static int[] ExtractAdditionalData(this MiniGameBase miniGame, BRITEVEX.Shared.API.Model.GameNRE.CommonResponse bonusMessage, string key)
		{
			int[] result = new int[0];

			if(bonusMessage.additionalValues == null || !bonusMessage.additionalValues.ContainsKey(key))
			{
				return result;
			}

			// A missing dictionary, a missing key, or a value that is not an object[] each yields
			// an empty array. Convert.ToInt32 throws on non-numeric items.
			object[] items = bonusMessage.additionalValues[key] as object[];

			if(items == null)
			{
				return result;
			}

			return items.Select(Convert.ToInt32).ToArray();
		}
	}
}
