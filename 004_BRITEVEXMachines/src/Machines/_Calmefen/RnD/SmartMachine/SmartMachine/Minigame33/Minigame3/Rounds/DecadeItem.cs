/*
 * Wraps one decade button and its click sound. The last value given to SetValue is kept as a
 * suffix, and the win and dim animation states are named with it. SetValue should run first; until
 * it does, the suffix is 0.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
    public class DecadeItem
    {
        private readonly Button _decade;
        private int _animNumb;
        private readonly BandType _roundType;
        private readonly SceneObject _soundClick;

        public DecadeItem(Button decade, BandType roundType, SceneObject soundClick)
        {
            _decade = decade;
            _roundType = roundType;
            _soundClick = soundClick;
        }

        public BandType RoundType => _roundType;

        public Task Dim()
        {
            return _decade.ToStateAsync($"dimmed_{_animNumb}");
        }

        public Task Win()
        {
            // The click sound and the win animation start together, and the returned task finishes
            // when both finish; for example, value 3 plays win_3.
            return Task.WhenAll(PlaySound(), _decade.ToStateAsync($"win_{_animNumb}"));
        }

        private Task PlaySound()
        {
            // Setting off before play means each call starts the play state from off.
            _soundClick.ToState("off");
            return _soundClick.ToStateAsync("play");
        }

        public void SetValue(int value)
        {
            _animNumb = value;
            _decade.ChangeText(value);
        }

        public void Disable()
        {
            _decade.IsTouchable = false;
        }

        public Button GetButton()
        {
            return _decade;
        }
    }
}
