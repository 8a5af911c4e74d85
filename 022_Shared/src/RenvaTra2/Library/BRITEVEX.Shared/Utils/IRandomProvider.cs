/*
 * Returns a random integer between a minimum and a maximum.
 */
namespace SYDENOR.Common.Utils
{
    public interface IRandomProvider
    {
        int GetInt(int minValue, int maxValue);
    }
}
