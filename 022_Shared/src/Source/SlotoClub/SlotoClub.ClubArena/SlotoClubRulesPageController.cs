/*
 * Builds the club arena rules page. OnInitialize creates the rules view, subscribes to its video
 * request event and adds it to the page container. OnStart puts the view into its club-rules state
 * and passes Rules to PageShown. Each video request runs the tutorial video command with the
 * requested type. OnDispose unsubscribes and disposes the view, and OnStop does nothing.
 */
using System;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.SlotoClub.ClubArena.UI;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;
using XLog;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Shared.SlotoClub.Command;

namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class SlotoClubRulesPageController : SlotoClubArenaBasePageController
    {
        /// <summary>
        /// Kept here as well as passed to the base constructor; the rules view is created through
        /// this field.
        /// </summary>
        private readonly UIFactory _uiFactory;
        private readonly ContainerNode _pageContainer;
        private readonly ICommandFactory _commandFactory;
        private SlotoClubRulesPageView _clubRulesPageView;

        public SlotoClubRulesPageController(
            PageParameters parameters,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory
        ) : 
            base(uiFactory, overlayFactory)
        {
            _pageContainer = parameters.PageContainer;
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
        }

        protected override void OnInitialize()
        {
            _clubRulesPageView = _uiFactory.CreateAndInitialize<SlotoClubRulesPageView>();
            // Subscribed in OnInitialize rather than OnStart, so it stays attached through stop
            // and start until OnDispose removes it.
            _clubRulesPageView.ShowRuleVideo += ShowRuleVideo;
            _pageContainer.AddChild(_clubRulesPageView);
        }

        private async void ShowRuleVideo(SlotoClubTutorialVideoType type)
        {
            // Passes this controller as the caller, along with the video type chosen in the view.
            await _commandFactory.Get<ShowSlotoClubTutorialVideoCommand>().Execute(this, type);
        }

        protected override void OnStart()
        {
            _clubRulesPageView.RulesContainer_ShowClubRules();
            PageShown(SlotoClubArenaPage.Rules);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _clubRulesPageView.ShowRuleVideo -= ShowRuleVideo;
            _clubRulesPageView.DisposeIfNotNull();
        }
        public new delegate SlotoClubRulesPageController Factory(PageParameters parameters);
    }
}
