/*
 * Drives a scene panel that shows a total-win figure, four weapon indicators, a wolf failure
 * indicator and a particle that flies from a source object to a target. OnInitialize looks up the
 * child objects by id and caches them in fields, which stay null until it runs and which every
 * later method relies on. The Round setter swaps a nested scene under a placeholder, and OnRestore
 * rebuilds weapon and wolf states from a RestoreDto. The fly methods share the single cached
 * particle: each hides it, jumps it to the source, gives it a visible state, moves it over 750 to
 * a target, changes the target's state and hides it again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using Evtero.Ext;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample.Rounds
{
    public class CharacterPanel : SceneBase
    {
        private readonly string _path;
        private SceneBase _round;
        private SceneObject _particle;
        private SceneObject _winPlaceholder;
        private SceneObject _roundPlaceholder;
        /// <summary>
        /// Holds weapon_0 to weapon_3 in index order, so any index passed to the weapon methods
        /// must fall in 0 to 3.
        /// </summary>
        private System.Collections.Generic.List<SceneObject> _weapons;
        private SceneObject _bottomPanelSelect;
        private SceneObject _soundIncrease;
        private SceneObject _soundFly;

        public CharacterPanel(string path)
        {
            _path = path;
        }

        protected override string ScenePath
        {
            get { return _path; }
        }

        public SceneBase Round
        {
            get { return _round; }
            set
            {
                // The old round's scene is detached before the new one is stored, so the
                // placeholder never keeps a stale child; setting null only detaches.
                if (Round != null) _roundPlaceholder.RemoveChild(Round.Scene);
                _round = value;
                if (Round != null) _roundPlaceholder.AddChild(Round.Scene);
            }
        }

        protected override void OnInitialize()
        {
            _particle = Scene.ById("particle_cont");
            _weapons = Enumerable.Range(0, 4).Select(i => string.Format("weapon_{0}", i)).Select(x => Scene.ById(x)).ToList();
            _winPlaceholder = Scene.ById("total_win_placeholder");
            _roundPlaceholder = Scene.ById("round_placeholder");
            _bottomPanelSelect = Scene.ById("bottom_panel_select");
            _soundIncrease = Scene.ById("sound_increase_money");
            _soundFly = Scene.ById("sound_fly");
        }

        protected override void Init()
        {
            _winPlaceholder.ChangeText(0);
            // Only weapon_0 is set to full here; weapons 1 to 3 keep whatever state the scene
            // gives them.
            WeaponsChangeState(0, 1, "full");
        }

        /// <summary>
        /// The first weaponCount weapons blink and the rest up to index 3 disappear; for example,
        /// weaponCount 1 blinks weapon_0 and hides weapons 1 to 3.
        /// </summary>
        public void ShowLossAnimation(int weaponCount)
        {
            for (int i = 0; i < weaponCount; i++)
            {
                _weapons[i].ToState("blink");
            }
            ChangeBottomPanelSelectState(2);
            WeaponsChangeState(weaponCount, 4, "disapear");
        }

        public Task SetTotalWinAnimated(long totalWin)
        {
            SoundIncreaseStart();
            // The increase sound is started but not reset here, so the caller must call
            // SoundIncreaseDefault when the 750 animation task ends.
            return _winPlaceholder.AnimateDigitValueAsync(totalWin, 750);
        }

        public void SetTotalWin(long totalWin)
        {
            _winPlaceholder.ChangeText(totalWin.ToCommaSeparatedString());
        }

        public Task OpenAsync()
        {
            return Task.Delay(10);
        }

        public void Open()
        {
        }

        public void OnRestore(RestoreDto dto)
        {
            SetTotalWin(dto.TotalWin);
            // Any round other than 1 or 2 only restores the total win.
            switch (dto.CurrrentRound)
            {
                case 1:
                    WeaponsChangeState(0, dto.WeaponCount, "full");
                    WeaponsChangeState(dto.WeaponCount, 4, "empty");
                    break;
                case 2:
                    WeaponsChangeState(0, dto.WeaponCount, "full");
                    // The ranges need WeaponCount <= TotalWeaponCount <= 4: owned weapons are
                    // full, the remaining slots are empty and the unused slots are hidden.
                    WeaponsChangeState(dto.WeaponCount, dto.TotalWeaponCount, "empty");
                    WeaponsChangeState(dto.TotalWeaponCount, 4, "invis");
                    Open();
                    // WolfLifes 3 gives lose_0 and WolfLifes 1 gives lose_2, while 4 or more keeps
                    // default.
                    string wolfState = dto.WolfLifes < 4 ? string.Format("lose_{0}", 4 - dto.WolfLifes - 1) : "default";
                    Scene.ById("wolf_fail").ToState(wolfState);
                    break;
            }
        }

        public void ChangeBottomPanelSelectState(int stateIndex)
        {
            _bottomPanelSelect.ToState(string.Format("item_{0}", stateIndex));
        }

        public void SetTotalWeaponCount(int totalWeaponCount)
        {
            // The select text always switches to item_1, whatever count is passed.
            Scene.ById("text_select").ToState(string.Format("item_{0}", 1));
            Scene.ById("livesCount").ChangeText(totalWeaponCount);
        }

        public async Task FlyWithParticleWinAmount(SceneObject source, long winAmount)
        {
            _particle.ToState("off");
            _particle.ChangeText(winAmount);
            SoundFlyStart();
            // A duration of 0 places the hidden particle on the source at once, so it only becomes
            // visible once it is already in place.
            await _particle.MoveAsync(source, 0);
            _particle.ToState(string.Format("digit_{0}", 1));
            await _particle.MoveAsync(_winPlaceholder, 750, source);
            _particle.ToState("off");
        }

        public async Task FlyWithParticleWinLife(SceneObject source, int weaponIndex)
        {
            _particle.ToState("off");
            await _particle.MoveAsync(source, 0);
            _particle.ToState("weapon");
            // The target is looked up under weaponCont instead of through the cached _weapons
            // list.
            var weapon = Scene.ById("weaponCont").ById(string.Format("weapon_{0}", weaponIndex));
            await _particle.MoveAsync(weapon, 750, source);
            weapon.ToState("apear");
            _particle.ToState("off");
        }

        public async Task FlyWithParticleLoseLife(SceneObject source, int weaponIndex)
        {
            _particle.ToState("off");
            // weaponIndex is one-based here, so weaponIndex 2 collapses weapon_1.
            var weapon = Scene.ById("weaponCont").ById(string.Format("weapon_{0}", weaponIndex-1));
            await _particle.MoveAsync(source, 0);
            _particle.ToState("white_flash");
            await _particle.MoveAsync(weapon, 750, source);
            weapon.ToState("collapse");
            _particle.ToState("off");
        }

        public async Task FlyWithParticleWolfLife(SceneObject source, int wolfLifes)
        {
            _particle.ToState("off");
            // wolfLifes 3 targets wolf_fail_1 and then sets wolf_fail to lose_1.
            var wolf = Scene.ById("wolf_fail_" + (4 - wolfLifes));
            await _particle.MoveAsync(source, 0);
            _particle.ToState("white_flash");
            await _particle.MoveAsync(wolf, 750, source);
            Scene.ById("wolf_fail").ToState(string.Format("lose_{0}", 4 - wolfLifes));
            _particle.ToState("off");
        }

        public void WeaponsChangeState(int startIndex, int endIndex, string state)
        {
            // The range is half-open, so nothing changes when startIndex >= endIndex, and an
            // endIndex above 4 makes the list indexer throw.
            for (int i = startIndex; i < endIndex; i++)
            {
                _weapons[i].ToState(state);
            }
        }

        public void SoundIncreaseStart()
        {
            // The sound objects play on the start state and reset on default, and each start has a
            // matching default method.
            _soundIncrease.ToState("start");
        }

        public void SoundIncreaseDefault()
        {
            _soundIncrease.ToState("default");
        }

        public void SoundFlyStart()
        {
            _soundFly.ToState("start");
        }

        public void SoundFlyDefault()
        {
            _soundFly.ToState("default");
        }
    }
}
