/*
 * Maps each game icon state type to the view that draws it and registers how those views are
 * built. All four icon states share GameIconView, while PageSeparatorData gets a RoomDivider.
 */
using System;
using SYDENOR.Common.UI.ModelView;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconBinding : DataViewBindingEx
    {
        public Boolean InClassicRoom;

        public GameIconBinding(RemoteUIFactory remoteUiFactory)
        {
            Bind<GameIconDataLoading,                 GameIconView>();
            Bind<GameIconDataLoaded,                  GameIconView>();
            Bind<GameIconDataComingSoon,              GameIconView>();
            Bind<GameIconDataComingSoonWithoutLabel,  GameIconView>();
            Bind<PageSeparatorData,                   RoomDivider >();

            RegisterViewFactory<GameIconView>(remoteUiFactory.CreateAndInitialize<GameIconView>);
            RegisterViewFactory<RoomDivider>(() =>
            {
                var divider = remoteUiFactory.CreateAndInitialize<RoomDivider>();
                divider.InClassicRoom = InClassicRoom;
                return divider;
            });
        }
    }
}
