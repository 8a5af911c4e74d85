using System;
using System.Threading.Tasks;

namespace BRITEVEX.Viper
{
    /// <summary>The root presenter of a built feature: observed until it completes, disposed to end the feature early.</summary>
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
