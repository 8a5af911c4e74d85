/*
 * Runs a two-wheel bonus round: each press of the spin button is sent to a processor, and the
 * returned pick's sectors decide where the inner and outer wheels stop. Each spin then plays the
 * inner win animation, which flies a multiplier to a win text, and the outer one, which flies a
 * particle to a circle marker and advances a girl's state. The loop repeats while the pick stays
 * active, then a big win screen shows the final value. OnInitialize fills the scene fields that
 * Init, Restore and WaitForResult use, so it must run first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame326.Rounds
{
    internal class WheelsRound : SceneBase
    {
        private const float FullCircleDegrees = 360f;
        private const float InnerWheelSymbolAngle = 90f;
        private const float OuterWheelSymbolAngle = 30f;
        private const float MinimalIndentPart = 0.1f;
        private const float StandardDelayTime = 1000f;

        /// <summary>
        /// Number of steps for the random stop offset: Next(21) yields 0 to 20, so the offset runs
        /// from 0 to the whole rotation angle inclusive.
        /// </summary>
        private const int SectorPositionParts = 20;
        private const int MovementDuration = 1000;
        /// <summary>
        /// Undoes the 0.5 applied when a spin starts, because volume is multiplied rather than set.
        /// </summary>
        private const int VolumeMuteRate = 2;
        /// <summary>
        /// Restore compares against the literal 2, so that check must change together with this
        /// value.
        /// </summary>
        private const int PicksToBlink = 2;

        private const float InnerAccelDuration = 2000f;
        private const float OuterAccelDuration = 2000f;
        private const float InnerBrakingDuration = 4000f;
        private const float OuterBrakingDuration = 2000f;
        private const float OuterRotationDuration = 5000f;
        private const float InnerRotationDuration = 2000f;
        private const float InnerRotationSpeed = 0.4f;
        private const float OuterRotationSpeed = 0.8f;

        /// <summary>
        /// Length of an inner sector's "show" state, added to the outer wheel's constant phase so
        /// the outer wheel keeps turning while the inner win animation plays.
        /// </summary>
        private float _innerSectorAnimDuration;

        /// <summary>
        /// Per-sector values shown in the win texts and handed to the converter.
        /// </summary>
        private int[] _initValues;
        /// <summary>
        /// Per-sector pick counts; 0 means no pick, n shows girl state win{n-1}.
        /// </summary>
        private int[] _initChoices;
        private bool _isActive;

        private SceneObject _outerWheel;
        private SceneObject _innerWheel;
        private SceneObject _bigLight;
        private SceneObject _multiplier;

        private SceneObject _bgSound;
        private SceneObject _spinSound;
        private SceneObject _bigWinSound;
        private SceneObject _particlesSound;

        private SceneObject[] _particles;
        private SceneObject[] _girls;
        private SceneObject[] _innerSectors;
        private SceneObject[] _outerSectors;
        private SceneObject[] _winTexts;

        private Button _spinButton;

        private Selection _selection;
        private Random _rnd;

        protected override string ScenePath
        {
            get { return "bonus/round/scene.object"; }
        }

        protected override void OnInitialize()
        {
            _outerWheel = Scene.ById("outer_wheel");
            _innerWheel = Scene.ById("inner_wheel");

            _spinButton = Scene.ById<Button>("spin_button");

            // Each array here is indexed directly by the pick's sector numbers.
            _girls = Scene.Select<SceneObject>("line{0}", 4).ToArray();
            _winTexts = Scene.Select<SceneObject>("totalWin{0}", 4).ToArray();
            _particles = Scene.Select<SceneObject>("particles_{0}", 4).ToArray();
            _innerSectors = Scene.Select<SceneObject>("anim{0}", 4).ToArray();
            _outerSectors = Scene.Select<SceneObject>("animBig_{0}", 4).ToArray();

            _bigLight = Scene.ById("big_light");
            _multiplier = Scene.ById("miltiplier");

            _spinSound = Scene.ById("spin_sound");
            _particlesSound = Scene.ById("particles_sound");
            _bgSound = Scene.ById("bg_sound");
            _bigWinSound = Scene.ById("big_win_sound");
        }

        protected override void Init()
        {
            _isActive = true;
            // Used only for the random stop offset in GetAngleForSector.
            _rnd = new Random(DateTime.Now.Millisecond);

            _winTexts.ChangeText(_initValues);
            _initChoices = Enumerable.Repeat(0, 4).ToArray();

            // First throws if the inner sector list is empty.
            _innerSectorAnimDuration = _innerSectors.First().FindStateDuration("show");
        }

        public WheelsRound(int[] values)
        {
            _initValues = values;
        }

        public async Task WaitForResult(Processor processor)
        {
            var buttons = new[] { _spinButton };
            // Built once per call from the values and choices current at that moment, so Restore
            // must run before this to take effect.
            var converter = new PickConverter(_initValues, _initChoices);

            PickDto pick = null;

            do
            {
                ToggleSpinButton(true);
                _selection = new Selection(buttons);
                var selectionResult = await _selection.SelectionResult();

                pick = await processor.Process<PickDto>(selectionResult, converter);

                // The loop ends only after the current spin's animations finish.
                _isActive = pick.IsActive;

                ToggleSpinButton(false);
                ChangeBgSoundVolume(0.5f);
                _spinSound.ToState("spin");
                _bigLight.ToState("show");
                _particlesSound.ToState("empty");

                // Inner sectors are 90 degrees wide, so the wheel holds four symbols.
                _innerWheel.Rotate(InnerAccelDuration, InnerAccelDuration, InnerBrakingDuration, InnerRotationSpeed, GetAngleForSector(pick.MultiplierSector, InnerWheelSymbolAngle));

                await Scene.WaitAsync(StandardDelayTime);

                // Starts one delay after the inner wheel; outer symbols are 30 degrees wide.
                _outerWheel.Rotate(OuterAccelDuration, OuterRotationDuration + _innerSectorAnimDuration, OuterAccelDuration, OuterRotationSpeed, GetAngleForSector(pick.GirlSector, OuterWheelSymbolAngle), true);

                // Inner win animation starts 1000 + 2000 + 5000 = 8000 after the inner wheel
                // began, the same as the sum of its three durations 2000 + 2000 + 4000.
                await Scene.WaitAsync(OuterAccelDuration + OuterRotationDuration);

                await WaitForInnerWinAnimation(pick.MultiplierSector, pick.NewValue);

                await Scene.WaitAsync(StandardDelayTime);

                _spinSound.ToState("stop");
                _particlesSound.ToState("empty");

                await WaitForOuterWinAnimation(pick.GirlSector, pick.NewChoice, pick.NewChoice == PicksToBlink);

                // Multiplying by 2 after the earlier 0.5 returns each sound to its starting
                // volume.
                ChangeBgSoundVolume(VolumeMuteRate);
                // Clears the win0 state set by the inner win animation.
                _winTexts[pick.MultiplierSector].ToState("default");
                _spinSound.ToState("empty");
            } while (_isActive);

            if (pick != null)
            {
                var bigWinScreen = Scene.ById("big_win");

                // The girl sector of the last pick chooses both the win sound and the girl
                // artwork.
                _bigWinSound.ToState(string.Format("win{0}", pick.GirlSector));
                bigWinScreen.ById("win_txt").ChangeText(pick.WinValue);
                bigWinScreen.ById("win_girls").ToState(string.Format("girl{0}", pick.GirlSector));

                await bigWinScreen.ToStateAsync("show");
                await Scene.WaitAsync(StandardDelayTime);

                _bgSound.ToState("empty");
                _bigWinSound.ToState("empty");
                bigWinScreen.ToState("default");
            }
        }

        private async Task WaitForInnerWinAnimation(int multiplierSector, long newValue)
        {
            // The sector indexes the particle, the inner sector highlight and the win text alike.
            var particle = _particles[multiplierSector];
            var innerSectorMarked = _innerSectors[multiplierSector];
            var multiplierPosition = _winTexts[multiplierSector];

            _spinSound.ToState("stop");
            await innerSectorMarked.ToStateAsync("show");
            _spinSound.ToState("empty");

            // Both objects start from the highlighted sector's world position before moving to the
            // win text.
            _multiplier.Model.Position = innerSectorMarked.Model.WorldPosition;
            particle.Model.Position = innerSectorMarked.Model.WorldPosition;

            _multiplier.ToState("show");
            particle.ToState("show");
            _particlesSound.ToState("sound");

            // The particle is not awaited; with the same duration it arrives together with the
            // awaited multiplier.
            particle.Move(multiplierPosition, MovementDuration);
            await _multiplier.MoveAsync(multiplierPosition, MovementDuration);

            // The new value appears only once the multiplier has landed.
            multiplierPosition.ChangeText(newValue);
            multiplierPosition.ToState(string.Format("win{0}", 0));

            _multiplier.ToState("default");
            particle.ToState("hide");
        }

        private async Task WaitForOuterWinAnimation(int girlSector, int newChoice, bool isBlink)
        {
            var particle = _particles[girlSector];
            var toSector = _outerSectors[girlSector];

            await toSector.ToStateAsync("show");
            particle.Model.Position = toSector.Model.WorldPosition;
            particle.ToState("show");
            _particlesSound.ToState("sound");

            // Choices count from 1, so sector 2 on its second pick targets "circle2_1".
            await particle.MoveAsync(Scene.ById(string.Format("circle{0}_{1}", girlSector, newChoice - 1)), MovementDuration);

            // The blink is set before the particle hides and the girl state changes.
            if (isBlink)
                _winTexts[girlSector].ToState("win1_blink");

            particle.ToState("hide");
            _girls[girlSector].ToState(string.Format("win{0}", newChoice - 1));
        }

        private void ChangeBgSoundVolume(float volumeRate)
        {
            // Changes apply to every sound under the background object and add up across calls.
            var sounds = _bgSound.FindByType<BaseSoundSceneObject>();

            foreach (var sound in sounds)
                sound.SoundModel.Volume *= volumeRate;
        }

        public void Restore(RestoreDto dto)
        {
            _initChoices = dto.Choices;
            _initValues = dto.Values;

            // Win texts take the saved values, and girls are set only for sectors with a nonzero
            // choice.
            _winTexts.ChangeText(dto.Values);
            for (var i = 0; i < _girls.Length; i++)
            {
                var choice = dto.Choices[i];
                if (choice != 0)
                {
                    // Matches the blink applied live when NewChoice equals PicksToBlink.
                    if (choice == 2)
                        _winTexts[i].ToState("win1_blink");

                    _girls[i].ToState(string.Format("win{0}", dto.Choices[i] - 1));
                }
            }
        }

        /// <summary>
        /// Gives the wheel's stop angle: 360 minus the angle to the sector's middle, a 10% indent
        /// and a random share of symbolAngle times OuterRotationSpeed. For sector 1 on the inner
        /// wheel this is 45 + 9 + 72·k/20 with k from 0 to 20, so the angle lies between 306 and
        /// 234.
        /// </summary>
        private float GetAngleForSector(int sector, float symbolAngle)
        {
            var angleToSymbol = symbolAngle * (sector - 0.5f);
            var rotationAngle = symbolAngle * OuterRotationSpeed;
            var angle = FullCircleDegrees - (angleToSymbol + MinimalIndentPart * symbolAngle + rotationAngle * _rnd.Next(SectorPositionParts + 1) / SectorPositionParts);

            return angle;
        }

        /// <summary>
        /// Keeps touch handling and the "up"/"dis" look in step.
        /// </summary>
        private void ToggleSpinButton(bool isActive)
        {
            _spinButton.IsTouchable = isActive;
            _spinButton.ToState(isActive ? "up" : "dis");
        }
    }
}
