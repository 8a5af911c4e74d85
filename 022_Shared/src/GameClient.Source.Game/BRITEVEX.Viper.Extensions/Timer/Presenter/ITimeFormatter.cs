namespace BRITEVEX.Viper.Extensions.Timer.Presenter
{
    // Writes a countdown's time left (in ticks) as the timer view shows it.
    public interface ITimeFormatter
    {
        string FormatTime(long timeValue);
    }
}
