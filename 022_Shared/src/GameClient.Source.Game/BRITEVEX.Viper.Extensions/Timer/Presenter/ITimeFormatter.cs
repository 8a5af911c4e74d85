/*
 * Turns a numeric time value into display text. The units are left to each implementation.
 */
namespace BRITEVEX.Viper.Extensions.Timer.Presenter
{
    public interface ITimeFormatter
    {
        string FormatTime(long timeValue);
    }
}
