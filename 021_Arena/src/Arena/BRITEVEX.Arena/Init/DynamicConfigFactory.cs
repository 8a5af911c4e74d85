/*
 * Builds dynamic configuration from JSON streams. The static methods pass straight through to the
 * DynamicConfig library. CreateAndConfigure loads one stream, builds it with device-specific
 * prefixes and the app version, and rejects empty or outdated results. Parse and build failures
 * surface as DynamicConfigException.
 */
using System;
using System.IO;
using System.Linq;
using Core;
using SYDENOR.Common.Env;
using SYDENOR.Common.Screen;
using DynamicConfig;
using DynamicConfigTokenizer.JSON;


namespace BRITEVEX.Arena.Init
{
	public class DynamicConfigFactory
	{
		private readonly IDeviceInfo _deviceInfo;
		private readonly ScreenSettings _screenSettings;

		public DynamicConfigFactory(IDeviceInfo deviceInfo, ScreenSettings screenSettings)
		{
			_deviceInfo = deviceInfo;
			_screenSettings = screenSettings;
		}

		public static IDynamicConfig CreateConfig(params Stream[] streams)
		{
			return global::DynamicConfig.DynamicConfigFactory.CreateConfig(streams);
		}

		public static IDynamicConfig CreateConfig(IDynamicConfigTokenizer tokenizer, params Stream[] streams)
		{
			return global::DynamicConfig.DynamicConfigFactory.CreateConfig(tokenizer, streams);
		}

		public IDynamicConfig CreateAndConfigure(Stream stream, bool ignoreVersionCheck)
		{
			if (stream == null)
			{
				throw new DynamicConfigException("Can't load dynamic config stream");
			}
			// Reading Length needs a seekable stream; a non-seekable one throws
			// NotSupportedException here, before any parsing.
			if (stream.Length == 0)
			{
				throw new DynamicConfigException("Dynamic config is empty");
			}
			
			IDynamicConfig config;
			try
			{
				config = global::DynamicConfig.DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new[] { stream });
				// ApplicationVersion must parse as a Version. If it doesn't, the exception is
				// caught below and rewrapped, keeping only its message.
				var configOptions = new DynamicConfigOptions
				{
					Prefixes = GetPrefixes(), 
					AppVersion = new Version(_deviceInfo.ApplicationVersion),
					VersionComparer = VersionComparer.Weak
				};
				config.Build(configOptions);
			}
			catch (Exception exception)
			{
				throw new DynamicConfigException(exception.Message);
			}

			if (config.AllKeys.Any() == false)
			{
				throw new DynamicConfigException("Dynamic config doesn't contain any key");
			}

			if (ignoreVersionCheck == false)
			{
				var configVersion = config.Get<string>("config:version");
				var appVersion = _deviceInfo.ApplicationVersion;
				// The config must be at least as new as the app: config 1.2.0 against app 1.3.0
				// compares below zero and throws, while 1.3.0 or higher passes. These parses sit
				// outside the try, so a malformed version throws Version.Parse's own exception.
				if (Version.Parse(configVersion).CompareTo(Version.Parse(appVersion)) < 0)
				{
					throw new DynamicConfigException($"Wrong config version.\r\nExpected version: {appVersion}\r\nBut downloaded from stage: {configVersion}");
				}
			}

			return config;
		}

		private System.Collections.Generic.List<string> GetPrefixes()
		{
			var prefixes = new System.Collections.Generic.List<string>();
			prefixes.AddRange(_deviceInfo.PlatformConfigPrefixes);
			// The order is platform prefixes, then the version without dots (1.3.0 gives 130),
			// then the screen ratio name.
			prefixes.Add(_deviceInfo.ApplicationVersion.Replace(".", string.Empty));
			prefixes.Add(_screenSettings.ScreenRatio.Name);
			return prefixes;
		}
	}

	public class DynamicConfigException : AppException
	{

		public DynamicConfigException(string message)
			: base(message)
		{
		}
    }
}
