namespace SYDENOR.Common.Navigation
{
    // A navigation-stack item that the stack's owners look past: a cancellable that is on top of the
    // stack (a touch hook) doesn't count as an open screen (callers test `Last() is IIgnoredCancellable`).
    public interface IIgnoredCancellable : ICancellable
    {
    }
}
