/*
 * Minimal view contract with a single Disposing event.
 */
using System;

namespace BRITEVEX.Presenters.Presenter
{
    public interface IPresenterView
    {
        event Action Disposing;
    }
}
