/*
 * Content-marked popup answer where Yes is zero, and so the default.
 */
using Evtero.Core.Services.Content;

namespace BRITEVEX.CommonViews.Contracts
{
    [ContentEnum]
    public enum YesNoPopupResult
    {
        Yes,
        No,

        Unknown
    }
}
