/*
 * Computes horizontal slots that fan cards out symmetrically around a center x, with spacing taken
 * from how far the start position lies from that center.
 */
using System;
using System.Linq;
using Evtero;
using BRITEVEX.Shared.Collectibles.UI.Card;
using static System.Math;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.PackageReceivedBehavior
{
    public static class PackageReceivedAnimationUtilities
    {
        public const int CardMaxDistance = 400;
        public const int CardOutsideScreen = -500;

        public static int[] GetTargetPositions(int totalCardsQuantity, int startPos, int xCenter)
        {
            var positions = new int[totalCardsQuantity];
            var nextCardXPos = startPos;
            // The spacing is the start-to-center distance divided by half the number of gaps,
            // capped at 400: for 4 cards, start 200 and center 500, delta is (int)(300 / 1.5) =
            // 200.
            var delta = Math.Min((int) ( (xCenter - nextCardXPos) / ( (totalCardsQuantity - 1.0) / 2.0)), CardMaxDistance);
            // An even count leaves the center empty and fills pairs left then right, half a step
            // off it: the example above gives 400, 600, 200, 800.
            if (totalCardsQuantity % 2 == 0)
            {
                for (var i = 0; i < totalCardsQuantity; i++)
                {
                    if (i % 2 == 0)
                    {
                        positions[i] = xCenter - (i/2 + 1) * delta + delta/2;
                    }
                    else
                    {
                        positions[i] = xCenter + (i/2 + 1) * delta - delta/2;
                    }
                }
            }
            else
            {
                // An odd count puts entry 0 on the center and alternates left then right outward:
                // for 3 cards, start 100 and center 500, delta is 400 and the slots are 500, 100,
                // 900.
                positions[0] = xCenter;
                for (var i = 0; i < totalCardsQuantity - 1; i++)
                {
                    if (i % 2 != 0)
                    {
                        positions[i + 1] = xCenter + (i / 2 + 1) * delta;
                    }
                    else
                    {
                        positions[i + 1] = xCenter - (i / 2 + 1) * delta;
                    }
                }
            }
            return positions;
        }
    }
}
