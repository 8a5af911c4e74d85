/*
 * Runs a mini game in which an intro popup sits over a doors round, followed by a rabbit round and
 * a potion round, looping back to doors until the potion result reports it is finished. Each round
 * awaits its result through Processor, builds the next scene, passes that result to its Init,
 * makes it current and then disposes the old round. Restoring has two phases: OnRestorePreload
 * builds the scenes needed and stores the matching restore method, and OnRestore later runs it, so
 * the preload must come first.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MiniGames.Rounds;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame34.Rounds;
using FinishPopup = BRITEVEX.Machines.MiniGames.MiniGame34.Rounds.FinishPopup;

namespace BRITEVEX.Machines.MiniGames.MiniGame34
{
    public class MiniGame : MiniGameBaseNewEngine
    {
        #region Rounds

        /// <summary>
        /// Each round field is reassigned as the game loops, so after a loop back to doors it holds
        /// a freshly built scene.
        /// </summary>
        private IntroPopup _introPopup;
        private DoorsRound _doorsRound;
        private RabbitRound _rabbitRound;
        private PotionRound _potionRound;
        /// <summary>
        /// Assigned only in OnRestorePreload; OnRestore calls it without a check.
        /// </summary>
        private Func<RestoreDto, Task> _restoreFunc;

        #endregion

        public override async Task OnStart()
        {
            await IntroRound();
        }

        public override async Task OnRestore()
        {
            var converter = new RestoreConverter();
            // ProcessStart runs again with a fresh converter rather than reusing the DTO read
            // during preload.
            var dto = Processor.ProcessStart(converter);

            await _restoreFunc(dto);
        }

        public override async Task OnStartPreload()
        {
            // Only the intro and doors scenes are built up front; the rabbit and potion scenes are
            // built once the round before them returns a result.
            _introPopup = await Engine.BuildSceneAsync(() => new IntroPopup());
            _doorsRound = await Engine.BuildSceneAsync(() => new DoorsRound());
        }

        public override async Task OnRestorePreload()
        {
            var converter = new RestoreConverter();
            var dto = Processor.ProcessStart(converter);

            _restoreFunc = await InitRestoredRound(dto.CurrentRoundId);

            // The returned restore method is discarded here, because the call only builds the
            // previous round's scene for the restore methods to replay.
            if (dto.RestorePrevious)
                await InitRestoredRound(dto.PreviousRoundId);
        }

        #region Rounds

        private async Task IntroRound()
        {
            // Doors is initialized and made current before the intro is added as a popup, so it
            // lies under the popup.
            _doorsRound.Init(Processor.ProcessStart(new InitConverter()));
            Engine.SetAsCurrentScene(_doorsRound.Scene);

            Engine.AddAsPopup(_introPopup.Scene);
            await _introPopup.WaitForResult();
            Engine.RemovePopup();
            // The popup is disposed directly, not through DisposeRound.
            _introPopup.Dispose();

            await DoorsRound();
        }

        private async Task DoorsRound()
        {
            var r1 = await _doorsRound.WaitForResult(Processor);

            _rabbitRound = await Engine.BuildSceneAsync(() => new RabbitRound());
            _rabbitRound.Init(r1);
            Engine.SetAsCurrentScene(_rabbitRound.Scene);

            // The old round is disposed only after the next scene has become current.
            DisposeRound(_doorsRound);

            await RabbitRound();
        }

        private async Task RabbitRound()
        {
            var r2 = await _rabbitRound.WaitForResult(Processor);

            _potionRound = await Engine.BuildSceneAsync(() => new PotionRound());
            _potionRound.Init(r2);
            Engine.SetAsCurrentScene(_potionRound.Scene);

            DisposeRound(_rabbitRound);

            await PotionRound();
        }

        private async Task PotionRound()
        {
            var r3 = await _potionRound.WaitForResult(Processor);

            // When the potion round is not finished, a new doors round starts from r3 and the
            // chain recurses, nesting one more awaited call for each cycle.
            if (!r3.Finished)
            {
                _doorsRound = await Engine.BuildSceneAsync(() => new DoorsRound());
                _doorsRound.Init(r3);
                Engine.SetAsCurrentScene(_doorsRound.Scene);

                DisposeRound(_potionRound);

                await DoorsRound();
            }
            else
            {
                await FinishPopup();
            }
        }

        private async Task FinishPopup()
        {
            // When a replay is available, no popup appears and ResultSource is not set here.
            var replay = await IsReplayAvailable();
            FinishPopup fin = null;

            if (!replay)
            {
                fin = await Engine.BuildSceneAsync(() => new FinishPopup(GetFormula(), GetTotalWin()));
                Engine.AddAsPopup(fin.Scene);
                var res = await fin.WaitForResult();
                ResultSource.SetResult(new Result(res));
                fin.Dispose();
            }

            // Runs in both branches, so the potion round is always disposed at the end.
            DisposeRound(_potionRound);
        }


        private async Task RestoreDoorsRound(RestoreDto dto)
        {
            // In the else branch, _potionRound must already exist, which holds only when preload
            // built it for PreviousRoundId.
            if (dto.CurrentRoundId == dto.PreviousRoundId)
            {
                _doorsRound.Init(dto);

                Engine.SetAsCurrentScene(_doorsRound.Scene);
                await _doorsRound.Restore(dto);

                await DoorsRound();
            }
            else
            {
                Engine.SetAsCurrentScene(_potionRound.Scene);
                _potionRound.Init(dto);
                await _potionRound.Restore(dto);

                _doorsRound.Init(dto);
                Engine.SetAsCurrentScene(_doorsRound.Scene);
                DisposeRound(_potionRound);

                await DoorsRound();
            }
        }

        private async Task RestoreRabbitRound(RestoreDto dto)
        {
            if (dto.CurrentRoundId == dto.PreviousRoundId)
            {
                _rabbitRound.Init(dto);

                Engine.SetAsCurrentScene(_rabbitRound.Scene);

                await RabbitRound();
            }
            else
            {
                Engine.SetAsCurrentScene(_doorsRound.Scene);
                _doorsRound.Init(dto);
                // The finished doors round is replayed to its end before play moves on to rabbit.
                await _doorsRound.RestoreAndFinish(dto);

                _rabbitRound.Init(dto);
                Engine.SetAsCurrentScene(_rabbitRound.Scene);
                DisposeRound(_doorsRound);

                await RabbitRound();
            }
        }

        private async Task RestorePotionRound(RestoreDto dto)
        {
            // Potion has no previous-round branch; it is simply re-entered.
            _potionRound.Init(dto);

            Engine.SetAsCurrentScene(_potionRound.Scene);
            await PotionRound();
        }

        private async Task<Func<RestoreDto, Task>> InitRestoredRound(int roundId)
        {
            switch (roundId)
            {
                // Round 1 is doors and round 2 is rabbit; any other id, including unexpected ones,
                // falls to potion.
                case 1:
                    _doorsRound = await Engine.BuildSceneAsync(() => new DoorsRound());
                    return RestoreDoorsRound;
                case 2:
                    _rabbitRound = await Engine.BuildSceneAsync(() => new RabbitRound());
                    return RestoreRabbitRound;
                default:
                    _potionRound = await Engine.BuildSceneAsync(() => new PotionRound());
                    return RestorePotionRound;
            }
        }

        private void DisposeRound(SceneBase round)
        {
            // The scene is disposed before the round object that owns it.
            round.Scene.Dispose();
            round.Dispose();
        }

        #endregion
    }
}
