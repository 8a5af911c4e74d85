/*
 * Four small single-method generic contracts with contravariant inputs: removing an item,
 * appending an item, executing with one argument, and executing with one argument for a covariant
 * result.
 */
namespace BRITEVEX.Shared.Dev.Infrastructure.Common
{
    public interface IRemoveable<in T>
    {
        void Remove(T item);
    }

    public interface IAppendable<in T>
    {
        void Append(T item);
    }

    public interface ISingleArgStatement<in TArgType>
    {
        void Execute(TArgType args);
    }

    public interface ISingleArgReturnStatement<in TArgType, out TReturnType>
    {
        TReturnType Execute(TArgType arg);
    }
}
