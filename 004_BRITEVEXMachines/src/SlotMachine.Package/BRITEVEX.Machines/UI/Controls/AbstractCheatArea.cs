/*
 * Turns touch gestures on a widget into reel cheat choices. A subclass maps a touch to a reel
 * index through GetReelIndex and passes its touch events to ProcessTouch. That index is looked up
 * in the reel cheat config. A vertical swipe stores the mapped SpinCheat in Cheat, and a long
 * touch on a reel mapped to Device raises LongTouch.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Model.Game;

namespace BRITEVEX.Machines.UI.Controls
{
    public abstract class AbstractCheatArea : WidgetNode
    {
        private readonly IReelCheatConfig _reelCheatConfig;
        public SpinCheat Cheat { get; set; }

        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscribers does not
        /// throw.
        /// </summary>
        public event Action Swipe = delegate { };
        public event Action LongTouch = delegate { }; 

        protected AbstractCheatArea(Game game, IReelCheatConfig reelCheatConfig = null) : base(game, 0)
        {
            // Without a config the five-reel map is used, so reels 0 to 4 carry cheats and any
            // other index gets NoCheat.
            _reelCheatConfig = reelCheatConfig ?? ReelCheatConfig.FiveReelCheatConfig;
        }

        /// <summary>
        /// Returns NoCheat for a reel index with no entry, e.g. index 5 under the five-reel map.
        /// </summary>
        protected SpinCheat GetCheat(int reelIndex)
        {
            if (_reelCheatConfig.ReelCheatList.ContainsKey(reelIndex))
            {
                return _reelCheatConfig.ReelCheatList[reelIndex];
            }
            return SpinCheat.NoCheat;
        }

        protected void ProcessTouch(int engine, AbstractTouchEvent e)
        {
            var swipeEvent = e as SwipeEvent;
            if (swipeEvent != null)
            {
                // Only vertical swipes choose a cheat; left or right swipes leave Cheat and the
                // event untouched.
                if (swipeEvent.Direction == SwipeDirection.Up || swipeEvent.Direction == SwipeDirection.Down)
                {
                    // Swipe fires before Cheat is updated, so its handlers still see the previous
                    // choice.
                    Swipe();
                    OnActivateCheat(engine, e.Touch);
                    e.Accept();
                }
            }

            var longTouchEvent = e as LongTouchEvent;
            if (longTouchEvent != null)
            {
                var reelIndex = GetReelIndex(engine, longTouchEvent.Touch);
                // LongTouch fires only for a reel mapped to Device, e.g. reel 3 of the five-reel
                // map or reel 2 of the three-reel map.
                if (IsCheatConfigFromDevice(reelIndex))
                {
                    e.Accept();
                    LongTouch();                    
                }
                // The long touch is accepted even when no Device reel was hit.
                longTouchEvent.Accept();
            }            
        }

        private bool IsCheatConfigFromDevice(int reelIndex)
        {
            return _reelCheatConfig.ReelCheatList.ContainsKey(reelIndex) &&
                   _reelCheatConfig.ReelCheatList[reelIndex] == SpinCheat.Device;
        }

        /// <summary>
        /// Subclasses turn a touch on the given engine into a reel index; indexes outside the
        /// config give NoCheat.
        /// </summary>
        protected abstract int GetReelIndex(int engine, Touch touch);

        private void OnActivateCheat(int engine, Touch touch)
        {
            Cheat = GetCheat(GetReelIndex(engine, touch));
        }
    }
}
