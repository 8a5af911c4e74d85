/*
 * Maps each tournament win history model to a HistoryItem view, which the UI factory creates and
 * initializes.
 */
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.History
{
	internal class HistoryBinding : DataViewBindingEx
	{

		public HistoryBinding(UIFactory uiFactory)
		{
			Bind<TournamentWinHistoryModel, HistoryItem>();
			RegisterViewFactory(uiFactory.CreateAndInitialize<HistoryItem>);
		}

	}
}
