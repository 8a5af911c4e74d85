/*
 * Runs an item's move animation and appearance animation in the order the appearance type asks
 * for. The two Consistently types run one after the other, move first or appearance first.
 * MoveAppearanceParallel starts both at once. The stop token is only checked between the two steps
 * of a run in order. Neither function receives the token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Tools
{
    internal class MultipleItemsPresentationAnimationAwaiter : IMultipleItemsPresentationAnimationAwaiter
    {
        public Task<Unit> AwaitAnimation(Func<Task<Unit>> itemMoveTask, Func<Task<Unit>> itemAppearanceTask, 
            MultipleItemsAppearanceType appearanceType, CancellationToken stopToken)
        {
            switch (appearanceType)
            {
                case MultipleItemsAppearanceType.MoveAppearanceConsistently:
                    return Consistently(itemMoveTask, itemAppearanceTask, stopToken);
                case MultipleItemsAppearanceType.AppearanceMoveConsistently:
                    return Consistently(itemAppearanceTask, itemMoveTask, stopToken);
                case MultipleItemsAppearanceType.MoveAppearanceParallel:
                    return Parallel(itemMoveTask, itemAppearanceTask);
                default:
                    // AwaitAnimation is not async, so an unsupported type throws straight to the
                    // caller instead of returning a faulted task.
                    throw new ArgumentException($"{appearanceType} not supported");
            }
        }

        private async Task<Unit> Consistently(Func<Task<Unit>> func1, Func<Task<Unit>> func2, 
            CancellationToken stopToken)
        {
            await func1();

            // A stop requested while func1 runs skips func2 but still completes normally with
            // Unit.Nothing.
            if (stopToken.IsCancellationRequested)
            {
                return Unit.Nothing;
            }
            
            await func2();

            return Unit.Nothing;
        }

        /// <summary>
        /// Every function is started before any is awaited. Task.WhenAll then finishes when all are
        /// done, and it faults if any of them faults.
        /// </summary>
        private async Task<Unit> Parallel(params Func<Task<Unit>>[] funcs)
        {
            var tasks = new List<Task<Unit>>();

            foreach (var func in funcs)
            {
                var task = func();
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);
            
            return Unit.Nothing;
        }
    }
}
