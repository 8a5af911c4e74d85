/*
 * Runs a mini-game as a chain of rounds: choosing a person, collecting weapons, a battle, and
 * after a win a points multiplier, with a finish popup at the end when no replay is available.
 * Each round's scene is built through the engine and awaited for its result from the processor,
 * and that result feeds the next round's constructor. A fresh start preloads only the person
 * round. A restore first rebuilds just the scenes for the saved round in OnRestorePreload, then
 * OnRestore applies their state and resumes the chain at that round.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    using System.Threading.Tasks;
    using Machines.Utils;
    using Events;
    using Infra;
    using Machines.MiniGames.Infra;
    using Rounds;

    public class MiniGame : MiniGameBaseNewEngine
    {
        /// <summary>
        /// DefaultWeaponCount seeds the collect round only on a fresh start; a restored collect
        /// round uses the saved WeaponCount instead.
        /// </summary>
        public const int DefaultWeaponCount = 1;
        public const int MaxWeaponCount = 4;
        public const int DefaultWolfLifes = 4;

        PersonRound _personRound;
        CharacterPanel _characterPanel;
        CollectWeaponRound _collectRound;
        BattleRound _battleRound;
        MultiplyPointsRound _multiplyRound;
        /// <summary>
        /// Comes from the selection result or from the restore data, and is passed to the collect
        /// and multiply rounds.
        /// </summary>
        int _personIndex;

        public override async Task OnStart()
        {
            await PersonRound();
        }

        async Task PersonRound()
        {
            Engine.SetAsCurrentScene(_personRound.Scene);

            var result = await _personRound.WaitForResult(Processor);
            _personIndex = result.SelectedPersonIndex;

            // On a fresh start both fields are null, so the panel is built from the chosen path
            // and the collect round starts with DefaultWeaponCount; the null-coalescing assignment
            // keeps an existing instance.
            _characterPanel ??= await Engine.BuildSceneAsync(() => new CharacterPanel(result.PanelPath));
            _collectRound ??= await Engine.BuildSceneAsync(() => new CollectWeaponRound(_characterPanel, _personIndex, DefaultWeaponCount));

            await GoToCollectWeaponRound();
            await CollectRound();
        }

        async Task GoToCollectWeaponRound()
        {
            _characterPanel.Round = _collectRound;

            // This step also runs when restoring round 1, where _personRound is null because
            // OnRestorePreload builds it only for round 0.
            if (_personRound != null)
                await _personRound.CloseAsync();

            Engine.SetAsCurrentScene(_characterPanel.Scene);
            await _characterPanel.OpenAsync();
        }

        async Task CollectRound()
        {
            var weaponCount = await _collectRound.WaitForResult(Processor);

            // The collected count is passed as both the total and the current weapon count; a
            // restored battle gets these two values separately from the saved data.
            _battleRound ??= await Engine.BuildSceneAsync(() =>
                new BattleRound(
                    _characterPanel,
                    weaponCount,
                    weaponCount,
                    DefaultWolfLifes));

            await _collectRound.RunFinishAnimationAsync();

            // The panel's scene stays current from GoToCollectWeaponRound, so the battle runs in
            // the same scene once the panel points at the new round.
            _characterPanel.Round = _battleRound;

            await BattleRound();
        }

        async Task BattleRound()
        {
            var isCharacterWin = await _battleRound.WaitForResult(Processor);

            if (isCharacterWin)
            {
                // The multiplier starts from the amount in the processor's last response after the
                // winning battle; a loss skips it and goes straight to FinishScene(false).
                _multiplyRound ??= await Engine.BuildSceneAsync(() => new MultiplyPointsRound(_personIndex, Processor.LastResponse.amount));                

                await MultiplyRound();
            }
            else
                await FinishScene(false);
        }

        async Task MultiplyRound()
        {
            Engine.SetAsCurrentScene(_multiplyRound.Scene);
            await _multiplyRound.WaitForResult(Processor);
            await FinishScene(true);
        }

        async Task FinishScene(bool isCharacterWin)
        {
            if (!await IsReplayAvailable())
            {
                var popup = await Engine.BuildSceneAsync(() =>
                    new FinishPopup(
                        isCharacterWin,
                        GetFormula(),
                        GetTotalWin()));

                Engine.AddAsPopup(popup.Scene, true, true, 0.5f);

                var replay = await popup.WaitForResult();
                // The replay choice from the popup becomes the mini-game result; when a replay is
                // available, no popup is shown and no result is set here.
                ResultSource.SetResult(new NewMinigameEngine.Core.Result(replay));
            }
        }

        public override async Task OnRestore()
        {
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());

            // Needs OnRestorePreload to have built the scenes for the same round number first;
            // values other than 0 to 3 resume nothing.
            switch (dto.CurrrentRound)
            {
                // RESTORE COLLECT WEAPON ROUND
                case 1:
                    _characterPanel.OnRestore(dto);
                    _collectRound.OnRestore(dto);
                    await GoToCollectWeaponRound();
                    await CollectRound();
                    break;
                // RESTORE BATTLE ROUND
                case 2:
                    // GoToCollectWeaponRound is skipped here, so the panel must be pointed at the
                    // battle round and its scene made current directly.
                    _characterPanel.Round = _battleRound;
                    _characterPanel.OnRestore(dto);
                    _battleRound.OnRestore(dto);

                    Engine.SetAsCurrentScene(_characterPanel.Scene);
                    await BattleRound();
                    break;
                // RESTORE MULTIPLY ROUND
                case 3:
                    _multiplyRound.OnRestore(dto);
                    await MultiplyRound();
                    break;
                // RESTORE NOTHING
                case 0:
                    await PersonRound();
                    break;
            }

        }

        public override async Task OnStartPreload()
        {
            // Later scenes are built only once their inputs are known, from the selection and the
            // collect results.
            _personRound = await Engine.BuildSceneAsync(() => new PersonRound());
        }

        public override async Task OnRestorePreload()
        {
            var dto = Processor.ProcessRestore<RestoreDto>(new RestoreConverter());
            _personIndex = dto.PersonIndex;
            switch (dto.CurrrentRound)
            {
                case 1:
                    _characterPanel = await Engine.BuildSceneAsync(() => new CharacterPanel(dto.PanelPath));
                    _collectRound = await Engine.BuildSceneAsync(() => new CollectWeaponRound(_characterPanel, dto.PersonIndex, dto.WeaponCount));
                    break;
                case 2:
                    _characterPanel = await Engine.BuildSceneAsync(() => new CharacterPanel(dto.PanelPath));
                    _battleRound = await Engine.BuildSceneAsync(() => new BattleRound(_characterPanel, dto.TotalWeaponCount, dto.WeaponCount, dto.WolfLifes));
                    break;
                case 3:
                    // Built with zero points; the saved state is applied afterwards through
                    // OnRestore(dto) in OnRestore.
                    _multiplyRound = await Engine.BuildSceneAsync(() => new MultiplyPointsRound(_personIndex, 0));
                    break;
                case 0:
                    _personRound = await Engine.BuildSceneAsync(() => new PersonRound());
                    break;
            }
        }
    }
}
