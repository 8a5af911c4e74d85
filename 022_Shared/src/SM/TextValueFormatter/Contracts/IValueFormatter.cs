namespace SM.TextValueFormatter.Contracts
{
    // Turns an amount (coins, prize pool, win) into the text shown for it.
    public interface IValueFormatter
    {
        string Format(double value);
    }
}
