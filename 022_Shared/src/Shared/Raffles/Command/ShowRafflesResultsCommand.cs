/*
 * Loads raffle results from the raffles service and shows them in a modal popup, with golden and
 * silver draw dates at the top and a scrollable table of wins built through ModelViewUtils.
 */
namespace BRITEVEX.Shared.Raffles.Command
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.UI;
    using SYDENOR.Common.UI.ModelView;
    using Common.View;
    using Core.Utils;
    using Evtero.MVC;
    using Evtero.Scene.V3.Widgets;
    using Model;
    using Service;
    using UI;
    using IViewContext = SYDENOR.Common.UI.IViewContext;
    using UIFactory = SYDENOR.Common.View.UIFactory;

    public partial class ShowRafflesResultsCommand
    {
        private readonly IRafflesService _rafflesService;
        private readonly UIFactory _uiFactory;

        public ShowRafflesResultsCommand(UIFactory uiFactory, IRafflesService rafflesService)
        {
            _uiFactory = uiFactory;
            _rafflesService = rafflesService;
        }

        public async Task Execute(IViewContext viewContext, CancellationToken cancelationToken)
        {
            var windHistory = await _rafflesService.GetRafflesResults();

            using (var popup = _uiFactory.CreateAndInitialize<RafflesResultsPopup>())
            {
                popup.SetGoldenDate(windHistory.GoldenTime);
                popup.SetSilverDate(windHistory.SilverTime);

                var binding = CreateBinding();

                // The table is sized to the info container's bounding rectangle and uses the row
                // binding returned by CreateBinding.
                var scrollContent = ModelViewUtils.CreateTableNode(popup.InfoContainer.Game, binding, popup.InfoContainer.BoundingRect.Size, 1);

                // The data model and scroll bar are assigned before Initialize, and the node is
                // added to the container only after it has been initialized.
                scrollContent.DataModel = new SimpleListModel<RafflesResults.DrawInfo>(windHistory.Wins);
                scrollContent.VerticalBar = popup.ScrollBar;

                scrollContent.Initialize();

                popup.InfoContainer.AddChild(scrollContent);

                // The using block disposes the popup once ShowModal completes or throws, including
                // on cancellation.
                await viewContext.ShowModal(popup, cancelationToken, RafflesResultsPopup.ShowingBehavior);
            }
        }
    }
}
