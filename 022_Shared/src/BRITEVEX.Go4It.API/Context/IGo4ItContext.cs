/*
 * Exposes the view context that Go4It code works with.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.Go4It.API.Context {
    public interface IGo4ItContext {
        IViewContext ViewContext { get; }
    }
}
