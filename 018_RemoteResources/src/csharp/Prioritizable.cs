/*
 * Pairs an identifier of any type with an integer priority, formatting both as text.
 */
namespace RemoteResources
{
    public class Prioritizable<T>
    {
        public T Id;
        public int Priority;

        public override string ToString()
        {
            return string.Format("Id = {0}, Priority = {1}", Id, Priority);
        }
    }
}
