/*
 * A view that only displays timer text prepared elsewhere.
 */
namespace BRITEVEX.Viper.Extensions.Timer.View
{
    public interface ITimerView
    {
        void SetTimer(string time);
    }
}
