/*
 * Touch area covering a row of reels that picks a spin cheat by the reel touched. A vertical swipe
 * raises Swipe and sets Cheat from the reel's column. A long touch raises LongTouch only over the
 * reel mapped to CustomCheat. Three-reel machines use the shorter cheat list, and any other reel
 * count uses the five-entry list.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using BRITEVEX.Shared.API.Model.Game;

namespace BRITEVEX.Machines.UI.Controls
{
    public class CheatArea : SceneObject
    {
        private static readonly SpinCheat[] FiveReelCheats =
            { SpinCheat.Bonus, SpinCheat.FreeSpins, SpinCheat.Scatter, SpinCheat.CustomCheat, SpinCheat.RandomFreeSpins };

        private static readonly SpinCheat[] ThreeReelCheats =
            { SpinCheat.Bonus, SpinCheat.FreeSpins, SpinCheat.CustomCheat };

        private readonly Size _reelSize;
        private readonly SpinCheat[] _reelCheats;

        public SpinCheat Cheat { get; set; }

        public event Action Swipe = delegate { };
        public event Action LongTouch = delegate { };

        public CheatArea(Game game, Size reelSize, int reelCount) : base(game)
        {
            _reelSize = reelSize;
            _reelCheats = reelCount == 3 ? ThreeReelCheats : FiveReelCheats;
            IsTouchable = true;
            TouchableArea = new Rectangle(0, 0, reelSize.Width * reelCount, reelSize.Height);
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            var swipeEvent = e as SwipeEvent;
            if (swipeEvent != null)
            {
                if (swipeEvent.Direction == SwipeDirection.Up || swipeEvent.Direction == SwipeDirection.Down)
                {
                    Swipe();
                    Cheat = GetCheat(GetReelIndex(e.Touch));
                    e.Accept();
                }
            }

            if (e is LongTouchEvent)
            {
                if (GetCheat(GetReelIndex(e.Touch)) == SpinCheat.CustomCheat)
                {
                    LongTouch();
                }
                // Every long touch is accepted, even one away from the CustomCheat reel.
                e.Accept();
            }
        }

        private SpinCheat GetCheat(int reelIndex)
        {
            // Reels beyond the list, such as the sixth on a six-reel machine, get
            // SpinCheat.Default.
            return reelIndex >= 0 && reelIndex < _reelCheats.Length ? _reelCheats[reelIndex] : SpinCheat.Default;
        }

        private int GetReelIndex(Touch touch)
        {
            var local = TransformWorldToLocal(new Vector2D(touch.Location));
            // Integer division gives the column: with a width of 200, an X of 450 gives reel 2.
            return (int)local.X / _reelSize.Width;
        }
    }
}
