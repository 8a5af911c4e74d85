/*
 * Checks every stage in a bindable selection list concurrently, at most five at a time, and
 * appends a status suffix to each entry's name as its check finishes. Start runs the fan-out on a
 * long-running task. Each check waits on the shared semaphore, runs its own StageChecker with the
 * shared stop token, then changes the name on the game thread. Stop cancels that shared token, and
 * the cancellation that results is swallowed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Nito.AsyncEx;
using BRITEVEX.Arena.Dev.UI;

namespace BRITEVEX.Arena.Init
{
    public class StageSelectItemsUpdater
    {
        /// <summary>
        /// Each suffix starts with a space so it reads as separate from the stage name it is
        /// appended to.
        /// </summary>
        private const string StageIsUp = " +SatgeUp";
        private const string GetUserInfoFailed = " (user info failed)";
        private const string LoginFailed = " (login failed)";
        private const string StageUnavailable = " (stage unavailable)";
        private const string UnhandledStageState = " (unhandled stage state)";

        private const int MaxParallelChecks = 5;

        private readonly StageCheckInstruments _instruments;
        private readonly AsyncSemaphore _semaphore;

        private BindableSelectItems _items;

        private readonly CancellationTokenSource _stopTokenSource;

        public StageSelectItemsUpdater(StageCheckInstruments instruments)
        {
            _instruments = instruments;
            _stopTokenSource = new CancellationTokenSource();
            _semaphore = new AsyncSemaphore(MaxParallelChecks);
        }

        /// <summary>
        /// Being async void, the caller cannot await completion of the checks.
        /// </summary>
        public async void StartStageCheckingAndUpdating(BindableSelectItems items)
        {
            _items = items;
            // Starting the checks on a separate long-running task keeps enumeration and task
            // creation off the calling thread.
            await TaskUtils.RunLong(() =>
            {
                var tasks =
                    _items.SelectItems.Select(CheckStage);
                return Task.WhenAll(tasks);
            });
        }

        private async Task CheckStage(SelectItemModel selectItem)
        {
            try
            {
                // Waiting with the stop token lets a stop request keep queued checks from
                // starting.
                await _semaphore.WaitAsync(_stopTokenSource.Token);
                // A new checker per stage means parallel checks share only the instruments, not
                // checker state.
                var checker = new StageChecker(_instruments);
                var state = await checker.CheckStage(selectItem, _stopTokenSource.Token);
                UpdateStageView(selectItem, state);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private void UpdateStageView(SelectItemModel item, StageState state)
        {
            // Every switch branch overwrites this value; the default branch covers any state not
            // listed.
            var appendingStatus = StageIsUp;
            switch (state)
            {
                case StageState.StageUp:
                    appendingStatus = StageIsUp;

                    break;
                case StageState.LoginFailed:
                    appendingStatus = LoginFailed;

                    break;
                case StageState.GetUserInfoFailed:
                    appendingStatus = GetUserInfoFailed;

                    break;
                case StageState.StageUnavailable:
                    appendingStatus = StageUnavailable;

                    break;
                default:
                    appendingStatus = UnhandledStageState;
                    break;
            }

            // The rename and the ModelChanged notification run in the game thread environment, not
            // on the worker thread. The suffix is appended, so "Stage1" with LoginFailed becomes
            // "Stage1 (login failed)".
            ContextMarshaller.MarshalAsync(
                _instruments.Game.Platform.GameThreadEnvironment,
                () =>
                {
                    item.Name += appendingStatus;
                    _items.ModelChanged();
                });
        }

        public void StopStageCheckingAndUpdating()
        {
            // The token source is never replaced, so after a stop any later start on this instance
            // sees an already cancelled token.
            _stopTokenSource.Cancel(false);
        }
    }
}
