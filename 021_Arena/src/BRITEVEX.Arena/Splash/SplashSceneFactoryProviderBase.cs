/*
 * Base for providers that build splash scene factories. Get returns a new MultiPathSceneFactory on
 * each call, built from the content provider, screen manager and platform name.
 */
using System;
using ContentSystem;
using ContentSystem.Resources;
using ContentSystem.Scenes;
using SceneFactory = ContentSystem.Scenes.SceneFactory;
using Evtero.Ext;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Splash
{
	public abstract class SplashSceneFactoryProviderBase : IDisposable
	{
		/// <summary>
		/// Set by subclasses, and it must be assigned before Get passes it to ResourceFactory.
		/// </summary>
		protected IContentProvider ContentProvider { get; set; }

		private ScreenManager _screenManager;
		private readonly string _platformName;

		protected SplashSceneFactoryProviderBase(ScreenManager screenManager, string platformName)
		{
			_screenManager = screenManager;
			_platformName = platformName;
		}

		public SceneFactory Get()
		{
			return new MultiPathSceneFactory(new ResourceFactory(ContentProvider),
				new ScenePathResolver(_screenManager, _platformName));
		}

		public virtual void Dispose()
		{

			_screenManager.DisposeIfNotNull();
			// Nulled after disposal, so a later Get hands a null screen manager to the path
			// resolver.
			_screenManager = null;
		}
	}
}
