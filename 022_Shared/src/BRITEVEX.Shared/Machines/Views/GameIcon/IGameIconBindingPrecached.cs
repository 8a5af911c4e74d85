/*
 * Game icon binding that can build its views ahead of use from a rectangular grid of view models,
 * and that is disposable.
 */
using System;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public interface IGameIconBindingPrecached : IGameIconBinding, IDisposable
    {
        void PrecacheViews(ArenaIconViewModel[,] games);
    }
}
