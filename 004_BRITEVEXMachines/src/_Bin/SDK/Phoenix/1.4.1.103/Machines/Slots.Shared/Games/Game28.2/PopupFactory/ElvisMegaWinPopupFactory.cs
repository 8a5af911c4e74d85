/*
 * Builds big-win and mega-win popups with this game's video scenes, and falls back to
 * DefaultMegaWinPopupFactory when a video resource cannot be built. Each method first calls
 * TryBuild for its scene path; only on success does it fetch the scene and attach it to a newly
 * initialized popup.
 */
using System;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Shared;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game282.MegaWin
{
    class ElvisMegaWinPopupFactory : IMegaWinPopupFactory
    {
        const string BigWinVideo = "popups/bigwin/bigwin.object";
        const string MegaWinVideo = "popups/megawin/megawin.object";

        readonly UIFactory _uiFactory;
        readonly IResourceManager _resourceManager;
        /// <summary>
        /// Lazy means the default factory is created only on the first fallback, and that one
        /// instance is reused afterwards.
        /// </summary>
        readonly Lazy<IMegaWinPopupFactory> _default;

        public ElvisMegaWinPopupFactory(UIFactory uiFactory, IResourceManager resourceManager)
        {
            _uiFactory = uiFactory;
            _resourceManager = resourceManager;
            _default = new Lazy<IMegaWinPopupFactory>(() => new DefaultMegaWinPopupFactory(uiFactory));
        }

        public MegaWinPopupBase CreateBigWinPopup()
        {
            // When TryBuild reports failure, the default factory's matching method supplies the
            // popup instead.
            if (!_resourceManager.TryBuild<SceneObject>(BigWinVideo))
                return _default.Value.CreateBigWinPopup();

            var scene = _resourceManager.Get<SceneObject>(BigWinVideo);
            return _uiFactory.CreateAndInitialize<BigWinPopup>().WithVideo(scene);
        }

        /// <summary>
        /// On success this returns the same BigWinPopup and video as CreateBigWinPopup. It differs
        /// only in which default method it falls back to.
        /// </summary>
        public MegaWinPopupBase CreateBigWinWithDustPopup()
        {
            if (!_resourceManager.TryBuild<SceneObject>(BigWinVideo))
                return _default.Value.CreateBigWinWithDustPopup();

            var scene = _resourceManager.Get<SceneObject>(BigWinVideo);
            return _uiFactory.CreateAndInitialize<BigWinPopup>().WithVideo(scene);
        }

        public MegaWinPopupBase CreateMegaWinPopup()
        {
            if (!_resourceManager.TryBuild<SceneObject>(MegaWinVideo))
                return _default.Value.CreateMegaWinPopup();

            var scene = _resourceManager.Get<SceneObject>(MegaWinVideo);
            return _uiFactory.CreateAndInitialize<MegaWinPopup>().WithVideo(scene);
        }

        /// <summary>
        /// There is no video variant here, so this always delegates to the default factory.
        /// </summary>
        public MegaWinPopupBase CreateMegaWinWithSharePopup()
        {
            return _default.Value.CreateMegaWinWithSharePopup();
        }
    }
}
