/*
 * Looks up a component by id. Composite components delegate to their own search, while a plain
 * component matches only itself, and only when its id matches and it is of type T. A null
 * component yields null.
 */
namespace Evtero.Ext
{
    public static class GameComponentSearchExtensions
    {
        public static T FindById<T>(this GameComponent component, FastString id) where T : class
        {
            if (component == null)
            {
                return null;
            }

            var complex = component as ComplexGameComponent;
            if (complex != null)
            {
                return complex.FindById<T>(id);
            }

            return component.Id == id ? component as T : null;
        }
    }
}
