/*
 * Feature icon with a countdown that receives the time left, and an activate call.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    using System;

    public interface IExpirableFeatureIcon
    {
        void UpdateTimer(TimeSpan timeLeft);

        void ActivateIcon();
    }
}
