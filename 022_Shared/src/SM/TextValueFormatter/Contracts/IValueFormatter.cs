/*
 * Contract that turns a numeric value into display text.
 */
namespace SM.TextValueFormatter.Contracts
{
    public interface IValueFormatter
    {
        string Format(double value);
    }
}
