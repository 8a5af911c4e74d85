/*
 * Supplies the Android parts that the LegacySettingsMigrator base uses to move data out of an
 * older app's shared preferences. These parts are the mapping from setting names to legacy
 * preference keys, fresh-install detection, the legacy preference reader, user discovery and the
 * old cache and file directories. AndroidSettingsProvider wraps the preferences file. When
 * constructed it converts two legacy values in place, and it appends a user id to keys ending in
 * "_" so per-user values are read. AndroidFileSystemItem adapts Java.IO.File to the base class's
 * file-item interface. CleanupLegacySettings wipes the legacy preferences and related directories.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Activity = Android.App.Activity;
using Android.Content;
using Android.Util;
using Android.Widget;
using Autofac;
using BRITEVEX.Shared.Utils;
using SyncPclStorage.NET;
using IDirectory = SyncPclStorage.IDirectory;

namespace BRITEVEX.Android.Common
{
	public class AndroidSettingsMigrator : LegacySettingsMigrator
	{
		/// <summary>
		/// Name of the legacy preferences file; cleanup also deletes any shared_prefs file whose
		/// name contains its package part.
		/// </summary>
		private const string SharedPrefsObject = "com.telrania.renvatra.sharedprefs";
		private const string UserId = "user_id";
		private const string LoginCountForPrefix = "login_count_for_";
		private const string SoundEnabledSetting = "option_mute";
		private const string NotificationsEnabled = "option_notifications";

		private readonly Activity _activity;

		public AndroidSettingsMigrator(Activity activity, IContainer container) : base(container)
		{
			_activity = activity;
		}

		protected override void SetupMigratedSettings(MigratedSettings settings)
		{
			// Values are legacy preference keys, not values; those ending in "_" are per-user
			// prefixes that the provider completes with a user id.
			settings.Udid = "udid";
			settings.Guid = "guid";
			settings.NotificationsEnabled = NotificationsEnabled;
			settings.LastLoginType = "sn_type";
			settings.HasSeenTournamaniaStandaloneIntroScreen = "tournamaniaSAIntroShownFor_";
			settings.TriggersCount = "rate_app_count";
			settings.CloseCount = "rate_app_declined_count";
			settings.AlreadyRated = "rate_app_complete";
			settings.SocialStatus = "trs_status";
			settings.StatusPoints = "trs_points";
			settings.SoundEnabled = SoundEnabledSetting;
			settings.ScreenLockDuringAutospin = "suspend_on_autospin";
			settings.TimesSeenPiggyBankInfoTooltip = "piggy_bank_was_shown";
			settings.LastOpenGame = "last_opened_machine";
			// Same prefix that CollectUsers scans to discover which users had data.
			settings.LaunchCount = LoginCountForPrefix;
			settings.TimesSeenLottoPromo = "lucy_lotto_intro_shown_count_for_";
			settings.CountOfWallSharingsMade = "sharing_count_prefix_";
			settings.CollectedFacebookCoupons = "redeeming_coupon_collecting_amount_prefix_";
			settings.HasSeenWelcomeScreen = "welcomeScreenShownFor_";
		}

		protected override bool FreshInstallation(ILegacySettingsProvider settingsProvider)
		{
			// A legacy preference store without "firstInstallationVersion" is treated as a fresh
			// install.
			return !settingsProvider.Contains("firstInstallationVersion");
		}

		protected override IDirectory CreateGameDirectory()
		{
			var syncStorage = new SyncStorage();
			// Opens the Personal folder, the same root AndroidDirectoriesModule registers as the
			// game directory.
			return syncStorage.OpenDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
		}

		protected override ILegacySettingsProvider GetLegacySettingsProvider()
		{
			return new AndroidSettingsProvider(_activity.GetSharedPreferences(SharedPrefsObject, FileCreationMode.Private));
		}

		/// <summary>
		/// Runs synchronously; async only wraps the finished set in a Task.
		/// </summary>
		protected override async Task<ICollection<string>> CollectUsers(ILegacySettingsProvider settingsProvider)
		{
			// A HashSet removes duplicates. Example: user_id "42" plus keys "login_count_for_42"
			// and "login_count_for_7" give {"42", "7"}. When user_id is absent, the empty string
			// is added as well.
			ICollection<string> userIds = new HashSet<string>();
			userIds.Add(settingsProvider.GetString(UserId, string.Empty, null));
			using (var enumerator = settingsProvider.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					var key = enumerator.Current;
					if (key.StartsWith(LoginCountForPrefix))
					{
						var userId = key.Substring(LoginCountForPrefix.Length);
						userIds.Add(userId);
					}
				}
			}
			return userIds;
		}

		protected override ILegacyFileSystemItem GetCacheDir()
		{
			return new AndroidFileSystemItem(_activity.CacheDir);
		}

		protected override ILegacyFileSystemItem GetGameCacheDir()
		{
			return new AndroidFileSystemItem(_activity.ExternalCacheDir);
		}

		protected override ILegacyFileSystemItem GetGameFilesDir()
		{
			return new AndroidFileSystemItem(_activity.GetExternalFilesDir(null));
		}

		protected override void CleanupLegacySettings()
		{
			try
			{
				// Clear followed by Commit writes the emptied preferences synchronously. A failure
				// is only logged, and the finally block still deletes the files.
				using (var preferences = _activity.GetSharedPreferences(SharedPrefsObject, FileCreationMode.Private))
				using (var editor = preferences.Edit())
				{
					editor.Clear();
					editor.Commit();
				}
			}
			catch (Exception)
			{
				SafeLog("FAILED TO CLEAR SHARED PREFS");
			}
			finally
			{
				// shared_prefs sits in the app's data directory, the parent of CacheDir. List
				// returns null when the directory is missing or unreadable.
				var sharedPrefsList = GetActivityDir().Path("shared_prefs").List();
				if (sharedPrefsList != null)
				{
					foreach (var item in sharedPrefsList)
					{
						if (item != null && item.Name.Contains("com.telrania.renvatra"))
						{
							DeleteRecursively(item);
						}
					}
				}
			}

			CleanupDir(GetCacheDir().Path("app"));
			CleanupDir(GetActivityDir().Path("com.telrania.renvatra"));
		}

		protected override void Log(string text)
		{
			global::Android.Util.Log.Info("Renvatra Migrator", text);
		}

		/// <summary>
		/// Calls to this method are compiled only in builds that define DEV_BUILD.
		/// </summary>
		[Conditional("DEV_BUILD")]
		private void ToastLog(string text)
		{
			Toast.MakeText(Application.Context, text, ToastLength.Short).Show();
		}

		private AndroidFileSystemItem GetActivityDir()
		{
			// The parent of CacheDir is the app's private data directory.
			return new AndroidFileSystemItem(_activity.CacheDir.ParentFile);
		}

		private class AndroidSettingsProvider : ILegacySettingsProvider
		{
			private readonly ISharedPreferences _sharedPreferences;

			public AndroidSettingsProvider(ISharedPreferences sharedPreferences)
			{
				_sharedPreferences = sharedPreferences;

				// Converts legacy values before any read: option_mute is negated so it reads as
				// "sound enabled", and option_notifications goes from int to bool. A failure in
				// either step is swallowed and leaves the stored value as it was.
				InvertSetting(SoundEnabledSetting);
				IntToBool(NotificationsEnabled);
			}

			private void InvertSetting(string key)
			{
				try
				{
					if (_sharedPreferences.Contains(key))
					{
						// Example: a stored mute of true is rewritten as false, meaning sound
						// disabled; a missing key is left alone.
						var b = _sharedPreferences.GetBoolean(key, true);
						using (var editor = _sharedPreferences.Edit())
						{
							editor.PutBoolean(key, !b);
							editor.Commit();
							editor.Apply();
						}
					}
				}
				catch (Exception)
				{
				}
			}

			private void IntToBool(string key)
			{
				try
				{
					if (_sharedPreferences.Contains(key))
					{
						// Example: 1 becomes true, while 0 or any other number becomes false. The
						// int entry is removed first because the key changes type.
						var i = _sharedPreferences.GetInt(key, 1);
						using (var editor = _sharedPreferences.Edit())
						{
							editor.Remove(key);
							editor.PutBoolean(key, i == 1);
							editor.Commit();
							editor.Apply();
						}
					}
				}
				catch (Exception)
				{
				}
			}

			public void Dispose()
			{
				_sharedPreferences.Dispose();
			}

			public ICollection<string> Keys
			{
				get { return _sharedPreferences.All.Keys; }
			}

			public bool Contains(string key)
			{
				// A null or blank key is reported as absent rather than passed to the preferences.
				if (string.IsNullOrWhiteSpace(key))
				{
					return false;
				}
				if (key.EndsWith("_"))
				{
					// A prefix key counts as present when any user has a value. Example:
					// "welcomeScreenShownFor_" matches "welcomeScreenShownFor_42".
					return _sharedPreferences.All.Keys.Any(k => k.StartsWith(key));
				}
				return _sharedPreferences.Contains(key);
			}

			public int GetInt32(string key, int def, string userId)
			{
				// Example: GetInt32("login_count_for_", 0, "42") reads "login_count_for_42".
				// Without a user id the bare key is read.
				if (!string.IsNullOrWhiteSpace(userId) && key.EndsWith("_"))
				{
					key += userId;
				}
				return _sharedPreferences.GetInt(key, def);
			}

			public string GetString(string key, string def, string userId)
			{
				if (!string.IsNullOrWhiteSpace(userId) && key.EndsWith("_"))
				{
					key += userId;
				}
				return _sharedPreferences.GetString(key, def);
			}

			public bool GetBoolean(string key, bool def, string userId)
			{
				if (!string.IsNullOrWhiteSpace(userId) && key.EndsWith("_"))
				{
					key += userId;
				}
				return _sharedPreferences.GetBoolean(key, def);
			}
		}

		private class AndroidFileSystemItem : ILegacyFileSystemItem
		{
			private readonly Java.IO.File _file;

			public AndroidFileSystemItem(Java.IO.File file)
			{
				_file = file;
			}

			public string Name { get { return _file.Name; } }
			public bool File { get { return _file.IsFile; } }
			public bool Directory { get { return _file.IsDirectory; } }
			public bool Hidden { get { return _file.IsHidden; } }
			public string AbsolutePath { get { return _file.AbsolutePath; } }
			public bool Exists { get { return _file.Exists(); } }

			/// <summary>
			/// Java's ListFiles returns null for a non-directory or on an I/O error, and that null
			/// is passed through.
			/// </summary>
			public ICollection<ILegacyFileSystemItem> List()
			{
				var files = _file.ListFiles();
				if (files == null)
				{
					return null;
				}
				return files.Select(f => (ILegacyFileSystemItem)new AndroidFileSystemItem(f)).ToList();
			}

			public ILegacyFileSystemItem Path(string path)
			{
				// Builds a child path without checking that it exists.
				return new AndroidFileSystemItem(new Java.IO.File(_file, path));
			}

			public bool Delete()
			{
				// Java's delete returns false on failure, including on a non-empty directory.
				return _file.Delete();
			}
		}
	}
}
