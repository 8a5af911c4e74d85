/*
 * View contract for one card on the apply screen. It reports touch down and touch up, exposes a
 * long-tap duration in milliseconds, hosts a card node, and switches between regular, special and
 * shiny looks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Card
{
    public interface IShinyWandApplyCardView : IPresenterView
    {
        event Action Touched;
        event Action TouchedUp;
        
        int LongTapDurationMs { get; }

        void AddCardView(AbstractNode card);
        void Explode();
        /// <summary>
        /// Returns a Task and takes a CancellationToken, so callers can await the spinner and
        /// cancel it. StopSpinner is a separate synchronous stop.
        /// </summary>
        Task RunSpinner(CancellationToken token);
        void StopSpinner();
        void MakeRegular();
        void MakeSpecial();
        void MakeShiny();
        void Minimize();
    }
}
