/*
 * Arena banner overlay that can be prepared, updated from a view model and reset, and that raises
 * an optional view-state event.
 */
using System;
using BRITEVEX.Games.API.Model;

#nullable enable
namespace BRITEVEX.Games.API.Overlay
{
    public interface IArenaBannerOverlay : IIconOverlay
    {
        event Action? ViewStateChanged;
        
        void Prepare();
        void Update(GameIconViewModel viewModel);
        void Reset();
    }
}
