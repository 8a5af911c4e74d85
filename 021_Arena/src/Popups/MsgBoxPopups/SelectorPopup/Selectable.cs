/*
 * Wraps a value with a selection flag; the value is fixed, and the flag can change.
 */
namespace BRITEVEX.Arena.Dev.UI
{
    public class Selectable<T>
    {
        public bool IsSelected;
        public readonly T Data;

        public Selectable(T data)
        {
            Data = data;
        }
    }
}
