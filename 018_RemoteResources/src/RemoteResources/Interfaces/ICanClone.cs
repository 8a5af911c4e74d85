/*
 * Lets a type return a copy of itself, with T covariant.
 */
namespace RemoteResources
{
    public interface ICanClone<out T>
    {
        T Clone();
    }
}
