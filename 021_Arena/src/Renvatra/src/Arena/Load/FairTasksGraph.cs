/*
 * Gathers the task of each node in the graph into an array, then awaits them all together. While
 * gathering, a stopwatch tracks how long the loop has held the thread. Once that passes the
 * configured limit, the loop pauses on the game's frame pulse and restarts the timing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TasksGraph;
using Evtero;

namespace BRITEVEX.Arena.Load
{
    using Game = Evtero.Game;
    public class FairTasksGraph : TasksGraph
    {
        private readonly TimeSpan _maxMonopolyTime;
        private readonly Game _game;

        public FairTasksGraph(IReadOnlyList<TaskNode> nodes, TimeSpan maxMonopolyTime, Game game) : base(nodes)
        {
            _maxMonopolyTime = maxMonopolyTime;
            _game = game;
        }

        public override async Task RunAllTasks()
        {
            var sw = Stopwatch.StartNew();
            var tasks = new Task[Nodes.Count];
            for (var i = 0; i < Nodes.Count; i++)
            {
                tasks[i] = Nodes[i].Task;
                // The budget is checked per node and reset after each pause, so no single stretch
                // of the loop runs far past _maxMonopolyTime. Only the collection loop is
                // throttled, not Task.WhenAll.
                if (sw.Elapsed > _maxMonopolyTime)
                {
                    await GameTimer.Wait(20, _game.FramePulse);
                    sw.Restart();
                }
            }

            await Task.WhenAll(tasks);
        }
    }
}
