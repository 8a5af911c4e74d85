using System;
using System.Threading.Tasks;

namespace BRITEVEX.CommonViews.Contracts
{
    public interface ISplashScreenController : IDisposable
    {
        /// <summary>
        /// Whether or not the present controller shows the splash screen.
        /// No setter is required as an addition purpose of this property is to allow
        /// one splash screen controller check the existence of the rest of splash screens controllers.
        /// </summary>
        bool IsSplashScreenShown { get; }

        void ShowSplashScreen();

        void HideSplashScreen();

        /// <summary>
        /// Removes inner state related to the splash screen and delete the correspondent entities.
        /// </summary>
        void RemoveSplashScreen();

        /// <summary>
        /// A task this moment drawing completion is attached to.
        /// </summary>
        Task DrawCompletion { get; }
    }
}
