/*
 * Generic one-way conversion from an input type to an output type.
 */
namespace NewMinigameEngine.Core
{
	public interface IConverter<TIn, TOut>
	{
		TOut Convert(TIn input);
	}
}
