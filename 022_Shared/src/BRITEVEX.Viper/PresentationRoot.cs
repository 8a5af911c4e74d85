/*
 * Outside handle on a root presenter that exposes only its completion task and its disposal;
 * disposing before completion cancels that task.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Viper
{
    public class PresentationRoot : IDisposable
    {
        private readonly PresenterBase _presenter;

        public PresentationRoot(PresenterBase presenter)
        {
            _presenter = presenter;
        }

        public Task Observe() => _presenter.Observe();

        public void Dispose() => _presenter.Dispose();
    }
}
