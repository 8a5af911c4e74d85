namespace Evtero.Ext
{
    /// <summary>Search from a component taken out of a Components collection, where its type is only GameComponent.</summary>
    public static class GameComponentSearchExtensions
    {
        /// <summary>
        /// A complex component searches itself and its children (as ComplexGameComponent.FindById does);
        /// a plain component is the result when its id and type match. Null if not found.
        /// </summary>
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
