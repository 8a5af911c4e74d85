/*
 * Contract for a scrollable item made of views with a size.
 */
using System.Collections.Generic;

namespace Evtero.MVC
{
    public interface IScrollItem
    {
        IReadOnlyList<GameComponent> Views { get; }

        Size ItemSize { get; }
    }
}
