/*
 * Pairs the tournament list's data types with the views that show them, so a table built on this
 * binding can create a header or item view for each row.
 */
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Arena.Arena.Tournamania.UI.Tournaments.View;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Arena.Tournamania.UI.Tournaments
{
    public class TournamentBinding : DataViewBindingEx
    {
        public TournamentBinding(UIFactory factory)
        {
            Bind<TournamentModel, TournamentItem>();
            Bind<TournamentHeader, TournamentHeaderItem>();

            RegisterViewFactory<TournamentItem>(factory.CreateAndInitialize<TournamentItem>);
            RegisterViewFactory<TournamentHeaderItem>(factory.CreateAndInitialize<TournamentHeaderItem>);
        }
    }
}
