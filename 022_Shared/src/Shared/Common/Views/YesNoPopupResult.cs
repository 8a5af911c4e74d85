/*
 * Popup answer where Yes is 0 and No is 1, so a default value reads as Yes.
 */
namespace BRITEVEX.Shared.Common.Views
{
    public enum YesNoPopupResult
    {
        Yes,

        No,        
    }
}
