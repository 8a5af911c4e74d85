using System;
using System.Linq;
using BRITEVEX.Jackpot.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Jackpot.Extensions
{
    // Whether the lobby's jackpots are on: on until the load (or a later segmentation) finds none of the jackpot kinds
    // among the player's segments, then off.
    public class JackpotsFeature
    {
        private bool _disabled;

        public event Action Disabled;

        public bool IsEnabled
        {
            get { return !_disabled; }
        }

        // Our reading: no file names the jackpots' segments; a jackpot kind is on for the player when the segmentation
        // profile holds its name (JackpotKind: Compact, Super, CashLink, Linked).
        public bool IsAnyJackpotEnabled(SegmentationProfile features)
        {
            return features != null && Enum.GetNames(typeof(JackpotKind)).Any(features.Contains);
        }

        public void Disable()
        {
            if (_disabled)
            {
                return;
            }

            _disabled = true;
            Disabled?.Invoke();
        }
    }
}
