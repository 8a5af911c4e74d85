namespace BRITEVEX.Viper.Extensions.Timer.View
{
    // A view showing a countdown: the time left, as the presenter's formatter writes it.
    public interface ITimerView
    {
        void SetTimer(string time);
    }
}
