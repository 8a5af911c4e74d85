/*
 * Builds the data-view binding for raffle results. Each DrawInfo item is shown with a
 * RafflesResultsItem view, and every view is created through the command's _uiFactory with
 * CreateAndInitialize.
 */
namespace BRITEVEX.Shared.Raffles.Command
{
    using Evtero.MVC;
    using SYDENOR.Common.UI.ModelView;
    using Model;
    using UI;
    using UIFactory = SYDENOR.Common.View.UIFactory;

    public partial class ShowRafflesResultsCommand
    {
        private IDataViewBinding CreateBinding()
        {
            var binding = new DataViewBindingEx();
            binding.Bind<RafflesResults.DrawInfo, RafflesResultsItem>();
            // The lambda reads _uiFactory each time it creates a view, not when the binding is
            // built.
            binding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<RafflesResultsItem>());
            return binding;
        }
    }
}
