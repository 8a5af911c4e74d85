/*
 * Child state modes: Exclusive or Parallel.
 */
namespace Evtero.States
{
    public enum ChildMode
    {
        Exclusive,
        Parallel,
    }
}
