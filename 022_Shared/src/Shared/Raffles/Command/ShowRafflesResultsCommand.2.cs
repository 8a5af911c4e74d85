namespace BRITEVEX.Shared.Raffles.Command
{
    using Evtero.MVC;
    using SYDENOR.Common.UI.ModelView;
    using Model;
    using UI;
    using UIFactory = SYDENOR.Common.View.UIFactory;

    // The rest of ShowRafflesResultsCommand: the results table's binding, one RafflesResultsItem row for each
    // draw's winners (RafflesResults.DrawInfo, the row's IDataView), made by the V3 UI factory.
    public partial class ShowRafflesResultsCommand
    {
        private IDataViewBinding CreateBinding()
        {
            var binding = new DataViewBindingEx();
            binding.Bind<RafflesResults.DrawInfo, RafflesResultsItem>();
            binding.RegisterViewFactory(() => _uiFactory.CreateAndInitialize<RafflesResultsItem>());
            return binding;
        }
    }
}
