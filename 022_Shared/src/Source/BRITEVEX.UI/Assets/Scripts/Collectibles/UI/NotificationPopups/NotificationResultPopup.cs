/*
 * Flags enum with bits 1, 2 and 4 that can be combined; Ace aliases the 2 bit and Series aliases
 * the 1 bit.
 */
using System;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups
{
    [Flags]
    public enum NotificationResultPopup
    {
        None = 0,
        OpenGallery = 1 << 0,
        OpenSetWithAceGame = 1 << 1,
        Share = 1 << 2,
        Ace = OpenSetWithAceGame,
        Series = OpenGallery
    }
}
