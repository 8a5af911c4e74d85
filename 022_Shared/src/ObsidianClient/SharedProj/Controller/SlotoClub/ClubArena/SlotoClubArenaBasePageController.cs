/*
 * Base for arena page controllers. Its lifecycle hooks are empty, and subclasses call PageShown to
 * raise PageWasShown, which the arena controller uses to start tutorial steps.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class SlotoClubArenaBasePageController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event without subscribers never hits a null
        /// delegate.
        /// </summary>
        public event Action<SlotoClubArenaPage> PageWasShown = a => { };

        public SlotoClubArenaBasePageController(UIFactory uiFactory, IOverlayFactory overlayFactory)
            : base(uiFactory, overlayFactory)
        {
        }

        protected void PageShown(SlotoClubArenaPage page)
        {
            PageWasShown(page);
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
