/*
 * Result of an operation that may have been cancelled; the generic form adds a covariant Result
 * value.
 */
namespace SYDENOR.Common.UI
{
	public interface IOperationResult
	{
		bool IsCancelled { get; }
	}

	public interface IOperationResult<out T> : IOperationResult
	{
		T Result { get; }
	}
}
