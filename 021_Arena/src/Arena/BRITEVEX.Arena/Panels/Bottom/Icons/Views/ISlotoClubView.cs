/*
 * SlotoClub icon view: a click event and its scene node.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    using System;

    using Evtero.Scene.V3;

    public interface ISlotoClubView
    {
        event Action SlotoClubClicked;

        AbstractNode IconNode { get; }
    }
}
