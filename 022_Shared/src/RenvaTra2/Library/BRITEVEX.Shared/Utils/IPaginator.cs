/*
 * Moves through items one at a time or by index and raises CurrentChanged; T is covariant (out),
 * so for reference types an IPaginator<Derived> converts to an IPaginator<Base>.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public interface IPaginator<out T>
    {
        event Action CurrentChanged;
        T Current { get; }
        bool CanMoveForward { get; }
        bool CanMoveBackwards { get; }
        bool CanMoveTo(int index);
        void MoveForward();
        void MoveBackwards();
        void MoveTo(int index);
    }
}
