using System;
using Evtero.Scene.V3;

namespace BRITEVEX.SlotoCardsV2.API.Card
{
    /// <summary>
    /// Represents card view.
    /// </summary>
    public interface IExternalCardView : IDisposable
    {
        AbstractNode RootNode { get; }
    }
}
