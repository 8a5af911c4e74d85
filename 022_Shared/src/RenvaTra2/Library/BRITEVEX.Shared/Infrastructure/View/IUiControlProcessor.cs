/*
 * Processes a created resource, given as IDisposableOwner, together with a tag object.
 */
using ContentSystem.Scenes;

namespace SYDENOR.Common.View
{
    public interface IUiControlProcessor
    {
        void Process<T>(T resource, object tag) where T : IDisposableOwner;
    }
}
