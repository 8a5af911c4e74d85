/*
 * Runs a scripted wheel animation that stops on a randomly chosen sector, then closes itself with
 * no result. WithSpinsOnWeel picks the landing index and stores the freespin values. OnShow writes
 * those values onto the wheel items, shifted by that index, and starts a chain of timer states.
 * Each step subscribes to the Done event of the next timer action, posts that action, and
 * unsubscribes once it is called back. The chain runs the background, then the timer animation,
 * then three sector-win blinks, each with a stop sound, and finally DoClose. Initialize and
 * WithSpinsOnWeel must both run before the popup is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Events;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource(sceneObjectPath: "popups/scatter/scene.object")]
    public class RiverBoatScatterMinigamePopup : Popup<Unit>
    {
        /// <summary>
        /// Formatted with _first, for example spin_2, to pick the wheel state that ends on the
        /// chosen sector.
        /// </summary>
        private const string WheelStatesTemplate = "spin_{0}";

        private const string SoundStatePlay = "play";
        private const string SoundStateOff = "off";
        private const string TimerStateOff = "off";
        private const string TimerStateBg = "timer_bg";
        private const string TimerStateAnim = "timer_anim";
        private const string TimerStateSectorWin = "sector_win";

        private SceneObject[] _wheelTextFields;
        private SceneObject _wheel;
        private int[] _freeSpins;
        /// <summary>
        /// Holds the shift offset from 0 to 3. It decides which wheel items get which values and
        /// which spin_{n} state is played.
        /// </summary>
        private int _first;
        private SceneObject _timer;

        private SceneObject _soundStart;
        private SceneObject _soundBackground;
        private SceneObject _soundBlink;
        public SceneObject Scene { get { return _sceneObject; } }

        public RiverBoatScatterMinigamePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public override void Initialize()
        {
            _wheel = Scene.FindById<SceneObject>("drum");
            // Collects item_0, item_1 and so on under the drum, stopping at the first missing
            // index. See GetAllChildByPattern below.
            _wheelTextFields = this.GetAllChildByPattern<SceneObject>(_wheel, "item_{0}").ToArray();
            _timer = Scene.FindById<SceneObject>("timer");
            _soundStart = Scene.FindById<SceneObject>("sound_start");
            _soundBackground = Scene.FindById<SceneObject>("sound_bg");
            _soundBlink = Scene.FindById<SceneObject>("sound_stop");
        }
        
        public RiverBoatScatterMinigamePopup WithSpinsOnWeel(int[] spins)
        {
            // Random.Next leaves out its upper bound, so _first is 0, 1, 2 or 3.
            _first = new Random().Next(0, 4);
            _freeSpins = spins;
            return this;
        }
        public override async void OnShow()
        {
            // Values fill items from index _first onward. For values v0..v4 and _first 2, items 2,
            // 3 and 4 get v0, v1 and v2. There must be at least as many item fields as values.
            for (var i = 0; i < _freeSpins.Length - _first; i++)
                TextHelpers.ChangeText(_wheelTextFields[i + _first], _freeSpins[i]);

            // The first _first items take values from the end in reverse order. In the same
            // example, items 0 and 1 get v4 and v3. This needs at least _first values, or the
            // index goes below zero.
            for (var i = 0; i < _first; i++)
                TextHelpers.ChangeText(_wheelTextFields[i], _freeSpins[_freeSpins.Length - 1 - i]);

            
            StartWheelAnim();
        }

        void StartWheelAnim()
        {
            // The wheel runs on its own state. The timer chain that follows sets the pace of the
            // sounds and blinks, and decides when the popup closes.
            StateHelpers.ToState(_wheel, string.Format(WheelStatesTemplate, _first));
            // Switching a sound to off before play makes its play state start again, even if it
            // was already playing.
            StateHelpers.ToState(_soundStart, SoundStateOff);
            StateHelpers.ToState(_soundStart, SoundStatePlay);

            // The handler is attached before the event is posted, so it is in place when timer_bg
            // ends.
            _timer.GetStateMachineAction(TimerStateBg).Done += WheelAnimTurnOnBgSound;

            _timer.PostStateMachineEvent(TimerStateBg);
        }

        /// <summary>
        /// Second step: restarts the background sound, then runs timer_anim the same way.
        /// </summary>
        void WheelAnimTurnOnBgSound()
        {
            _timer.GetStateMachineAction(TimerStateBg).Done -= WheelAnimTurnOnBgSound;

            StateHelpers.ToState(_soundBackground, SoundStateOff);
            StateHelpers.ToState(_soundBackground, SoundStatePlay);

            _timer.GetStateMachineAction(TimerStateAnim).Done += WheelAnimBlinkOne;

            _timer.PostStateMachineEvent(TimerStateAnim);
        }

        /// <summary>
        /// First of three matching blinks. It resets the timer, replays the stop sound and runs
        /// sector_win. Each blink removes its own handler before adding the next one, so only one
        /// handler is attached to sector_win at a time.
        /// </summary>
        void WheelAnimBlinkOne()
        {
            _timer.GetStateMachineAction(TimerStateAnim).Done -= WheelAnimBlinkOne;

            _timer.PostStateMachineEvent(TimerStateOff);

            StateHelpers.ToState(_soundBlink, SoundStateOff);
            StateHelpers.ToState(_soundBlink, SoundStatePlay);

            _timer.GetStateMachineAction(TimerStateSectorWin).Done += WheelAnimBlinkTwo;
            _timer.PostStateMachineEvent(TimerStateSectorWin);
        }

        /// <summary>
        /// Second blink; it hands sector_win's Done over to the third blink.
        /// </summary>
        void WheelAnimBlinkTwo()
        {
            _timer.GetStateMachineAction(TimerStateSectorWin).Done -= WheelAnimBlinkTwo;
            _timer.PostStateMachineEvent(TimerStateOff);

            StateHelpers.ToState(_soundBlink, SoundStateOff);
            StateHelpers.ToState(_soundBlink, SoundStatePlay);

            _timer.GetStateMachineAction(TimerStateSectorWin).Done += WheelAnimBlinkThree;
            _timer.PostStateMachineEvent(TimerStateSectorWin);
        }

        /// <summary>
        /// Third blink; it hands sector_win's Done over to WheelAnimFinish.
        /// </summary>
        void WheelAnimBlinkThree()
        {
            _timer.GetStateMachineAction(TimerStateSectorWin).Done -= WheelAnimBlinkThree;
            _timer.PostStateMachineEvent(TimerStateOff);

            StateHelpers.ToState(_soundBlink, SoundStateOff);
            StateHelpers.ToState(_soundBlink, SoundStatePlay);

            _timer.GetStateMachineAction(TimerStateSectorWin).Done += WheelAnimFinish;
            _timer.PostStateMachineEvent(TimerStateSectorWin);
        }

        /// <summary>
        /// Last step: leaves the timer off and closes with Unit.Nothing, because this popup returns
        /// no value.
        /// </summary>
        void WheelAnimFinish()
        {
            _timer.GetStateMachineAction(TimerStateSectorWin).Done -= WheelAnimFinish;
            StateHelpers.ToState(_timer, TimerStateOff);
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Looks up ids built from the pattern with a rising index, starting at startIndex, and
        /// stops at the first index with no match. If the first id is missing, the list comes back
        /// empty.
        /// </summary>
        protected IList<T> GetAllChildByPattern<T>(SceneObject parent, string pattern, int startIndex = 0) where T : class
        {
            var i = startIndex;
            var list = new List<T>();
            var temp = default(T);
            do
            {
                temp = parent.FindById<T>(string.Format(pattern, i));
                if (temp != null)
                {
                    list.Add(temp);
                    // The index moves on only after a hit. On a miss temp is null and the loop
                    // ends.
                    i++;
                }
            } while (temp != null);
            return list;
        }

    }
}
