using System.Collections.Generic;

namespace Evtero.MVC
{
    /// <summary>An item a scrolling view shows for one cell: its scene components and the size it takes.</summary>
    public interface IScrollItem
    {
        IReadOnlyList<GameComponent> Views { get; }

        Size ItemSize { get; }
    }
}
