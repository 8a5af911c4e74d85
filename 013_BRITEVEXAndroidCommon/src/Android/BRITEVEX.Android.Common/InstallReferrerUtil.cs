/*
 * Keeps an install referrer in private shared preferences and hands it out once. Save stores the
 * decoded value, and GetAndRemove reads it and then deletes it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Core.Http;

namespace BRITEVEX.Android.Common
{
	public class InstallReferrerUtil
	{
		private const string SharedPreferencesKey = "InstallReferrerSharedPreferencesKey";
		private const string ReferrerKey = "ReferrerKey";

		public static void SaveFromDataString(Context context, string link)
		{
			var queryParameters = UriUtil.ParseQueryString(link);
			string referrer;
			// When there is no "referrer" parameter, the value stays null, which Save ignores.
			queryParameters.TryGetValue("referrer", out referrer);
			Save(context, referrer);
		}

		public static void Save(Context context, string referrer)
		{
			// A null or empty referrer never overwrites one that is already stored.
			if (!string.IsNullOrEmpty(referrer))
			{
				context.GetSharedPreferences(SharedPreferencesKey, FileCreationMode.Private)
				.Edit()
				.PutString(ReferrerKey, UriUtil.Decode(referrer))
				.Commit();
			}
		}

		public static string GetAndRemove(Context context)
		{
			var preferences = context.GetSharedPreferences(SharedPreferencesKey, FileCreationMode.Private);
			string referrer = null;
			if (preferences.Contains(ReferrerKey))
			{
				referrer = preferences.GetString(ReferrerKey, null);
				// Apply writes in the background, and the key is removed, so the next call returns
				// null.
				preferences
					.Edit()
					.Remove(ReferrerKey)
					.Apply();
			}
			return referrer;
		}
	}
}
