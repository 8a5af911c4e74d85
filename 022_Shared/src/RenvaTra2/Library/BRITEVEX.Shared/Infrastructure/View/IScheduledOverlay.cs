using System;
namespace SYDENOR.Common.View
{
    public interface IScheduledOverlay : IDisposable
    {
        void ShowWithDelay(int delay);
        void Hide();
    }
}
