/*
 * Attaches identifier nodes to game icon views and keeps them current for automation test builds.
 * Every method is marked Conditional on AUTOMATION_TESTS_BUILD, so calls to them are dropped where
 * that symbol is undefined. AddAutomationIds puts an id holder, a name holder and a last-room
 * marker, all with empty Ids, under the first child of each container view.
 * InitializeAutomationIds fills those Ids from a view model, and ClearAutomationIds empties them
 * again, so the same holders serve each new binding. Both later methods search by type under each
 * container's first child and skip nodes they don't find.
 */
using System.Diagnostics;
using System.Linq;
using Evtero.API.Vector;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon.MTap
{
    internal static class GameIconViewUtils
    {
        [Conditional("AUTOMATION_TESTS_BUILD")]
        public static void AddAutomationIds(this GameIconView gameIconView, Evtero.Game game)
        {
            foreach (GameComponent component in gameIconView.Views)
            {
                var containerNode = component as ContainerNode;
                if (containerNode != null)
                {
                    // Assumes the container has at least one child; the holders go under that
                    // first child, which is where the later lookups search.
                    var gameIconNode = containerNode.Children[0] as ContainerNode;
                    if (gameIconNode != null)
                    {
                        var gameId = new GameIdHolder(game) { Id = string.Empty };
                        gameIconNode.AddChild(gameId);

                        var gameName = new GameNameHolder(game) { Id = string.Empty };
                        gameIconNode.AddChild(gameName);

                        // Every icon gets a marker; only InitializeAutomationIds decides whether
                        // its Id becomes non-empty.
                        var marker = new LastRoomMarkerNode(game) { Id = string.Empty };
                        gameIconNode.AddChild(marker);
                    }
                }
            }
        }

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public static void InitializeAutomationIds(this GameIconView gameIconView, GameIconViewModel vm)
        {
            if (vm != null)
            {
                foreach (AbstractNode viewNode in gameIconView.Views)
                {
                    if (viewNode is ContainerNode)
                    {
                        var gameId = viewNode.GetFirstChild<AbstractNode>().FindByType<GameIdHolder>().FirstOrDefault();
                        if (null != gameId)
                        {
                            // For example, GameId 42 gives the Id "GameId42".
                            gameId.Id = "GameId" + vm.GameModel.GameId;
                        }

                        var gameName = viewNode.GetFirstChild<AbstractNode>().FindByType<GameNameHolder>().FirstOrDefault();
                        if (null != gameName)
                        {
                            gameName.Id = vm.GameModel.Name;
                        }

                        // The marker is named only for the last game in the arena; otherwise it
                        // keeps its current Id, which is empty after ClearAutomationIds.
                        if (vm.IsLastGameInArena)
                        {
                            var marker = viewNode.GetFirstChild<AbstractNode>().FindByType<LastRoomMarkerNode>().FirstOrDefault();
                            if (null != marker)
                            {
                                marker.Id = "LastRoomMarker";
                            }
                        }
                    }
                }
            }
        }

        [Conditional("AUTOMATION_TESTS_BUILD")]
        public static void ClearAutomationIds(this GameIconView gameIconView, GameIconViewModel vm)
        {
            // A null view model skips clearing entirely, matching InitializeAutomationIds.
            if (vm != null)
            {
                foreach (AbstractNode viewNode in gameIconView.Views)
                {
                    if (viewNode is ContainerNode)
                    {
                        var gameId = viewNode.GetFirstChild<AbstractNode>().FindByType<GameIdHolder>().FirstOrDefault();
                        if (null != gameId)
                        {
                            gameId.Id = string.Empty;
                        }

                        var gameName = viewNode.GetFirstChild<AbstractNode>().FindByType<GameNameHolder>().FirstOrDefault();
                        if (null != gameName)
                        {
                            gameName.Id = string.Empty;
                        }

                        // Unlike initialization, the marker is cleared whether or not this was the
                        // last game in the arena.
                        var marker = viewNode.GetFirstChild<AbstractNode>().FindByType<LastRoomMarkerNode>().FirstOrDefault();
                        if (null != marker)
                        {
                            marker.Id = string.Empty;
                        }
                    }
                }
            }
        }
    }
}
