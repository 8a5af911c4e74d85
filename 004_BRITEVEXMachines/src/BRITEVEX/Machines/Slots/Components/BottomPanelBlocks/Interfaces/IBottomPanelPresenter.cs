/*
 * Marker base for bottom panel presenters that requires only IDisposable.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces
{
    public interface IBottomPanelPresenter : IDisposable
    {
    }
}
