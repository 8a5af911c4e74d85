/*
 * Parses a launch string into process-wide stand mode settings held in static fields.
 */
using System;
using Core.Http;

namespace BRITEVEX.Shared
{
	public static class StandMode
	{
		public const string StandModeKey = "stand_mode=true";
		public const string GameIdKey = "gameid";
		public const string FullOfflineKey = "full_offline";
		public const string W4ListKey = "w4_list";

		public static bool On;
		public static bool FullOffline;
		public static int GameId;
		public static int MapGameId;
		public static string W4;
		public static string GamesFolderPath;

		/// <summary>
		/// The value is unescaped and read as a query string only if it contains "stand_mode=true".
		/// A gameid turns stand mode on, full_offline is read only if present, and w4_list only
		/// when full offline is true; for example,
		/// "stand_mode=true&amp;gameid=5&amp;full_offline=true&amp;w4_list=a" sets On, GameId 5,
		/// FullOffline and W4 "a". Each early return leaves the later fields unchanged.
		/// </summary>
		public static void SetStandModeConfiguration(string value)
		{
			var parsingValue = Uri.UnescapeDataString(value);

			//Reset config
			W4 = string.Empty;

			if (!string.IsNullOrEmpty(parsingValue) && parsingValue.Contains(StandModeKey))
			{
				var dictionary = UriUtil.ParseQueryString(parsingValue, false);

				if (!dictionary.ContainsKey(GameIdKey))
				{
					return;
				}

				string stringGameId = dictionary[GameIdKey];

				On = true;

				// int.Parse throws on a non-numeric gameid, after On has already been set.
				GameId = int.Parse(stringGameId);

				//Для совместимости с клиентскими приложениями
				//запускаем в полном оффлайн режиме, если указан параметр
				if (!dictionary.ContainsKey(FullOfflineKey))
				{
					return;
				}

				// bool.Parse accepts only "true" or "false", in any casing, and throws on anything
				// else.
				FullOffline = bool.Parse(dictionary[FullOfflineKey]);

				if (!FullOffline)
				{
					return;
				}

				//Устанавливаем параметры для подключения к запущенной игре InterfaceManager'a
				if (!dictionary.ContainsKey(W4ListKey))
				{
					return;
				}

				W4 = dictionary[W4ListKey];
			}
		}
	}
}
