/*
 * Builds Love Boat big-win and mega-win popups around a video scene loaded from fixed resource
 * paths, and falls back to DefaultMegaWinPopupFactory when that resource cannot be built. The
 * default factory sits behind Lazy, so it is created once, on the first fallback. Both big-win
 * variants return the same BigWinPopup with the same video, and the share variant always
 * delegates.
 */
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using Evtero.Scene;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using System;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;
using Autofac;

namespace BRITEVEX.Machines.Slots.Games.Game276.MegaWin
{
	class LoveBoatMegaWinPopupFactory : IMegaWinPopupFactory
	{
		private const string BigWinVideo = "popups/bigwin/bigwin.object";
		private const string MegaWinVideo = "popups/megawin/megawin.object";

		private readonly UIFactory _uiFactory;
		private readonly IResourceManager _resourceManager;
		private readonly Lazy<IMegaWinPopupFactory> _default;

		public LoveBoatMegaWinPopupFactory(UIFactory uiFactory, IResourceManager resourceManager)
		{
			_uiFactory = uiFactory;
			_resourceManager = resourceManager;
			_default = new Lazy<IMegaWinPopupFactory>(() => new DefaultMegaWinPopupFactory(uiFactory));

		}
		public MegaWinPopupBase CreateBigWinPopup()
		{
			// TryBuild must succeed before Get is called for the same path; a failed build sends
			// the request to the default factory.
			if (!_resourceManager.TryBuild<SceneObject>(BigWinVideo))
			{
				return _default.Value.CreateBigWinPopup();
			}

			var video = _resourceManager.Get<SceneObject>(BigWinVideo);
			return _uiFactory.CreateAndInitialize<BigWinPopup>().WithVideo(video);
		}
		public MegaWinPopupBase CreateBigWinWithDustPopup()
		{
			// Only this fallback differs from CreateBigWinPopup.
			if (!_resourceManager.TryBuild<SceneObject>(BigWinVideo))
			{
				return _default.Value.CreateBigWinWithDustPopup();
			}

			var video = _resourceManager.Get<SceneObject>(BigWinVideo);
			return _uiFactory.CreateAndInitialize<BigWinPopup>().WithVideo(video);
		}

		public MegaWinPopupBase CreateMegaWinPopup()
		{
			if (!_resourceManager.TryBuild<SceneObject>(MegaWinVideo))
			{
				return _default.Value.CreateMegaWinPopup();
			}

			var video = _resourceManager.Get<SceneObject>(MegaWinVideo);
			return _uiFactory.CreateAndInitialize<MegaWinPopup>().WithVideo(video);
		}

		public MegaWinPopupBase CreateMegaWinWithSharePopup()
		{
			return _default.Value.CreateMegaWinWithSharePopup();
		}
	}
}
