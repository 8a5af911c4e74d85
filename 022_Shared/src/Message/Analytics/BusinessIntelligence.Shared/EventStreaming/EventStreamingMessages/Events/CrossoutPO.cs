/*
 * CrossoutPo options with None at -1, then Both, FirstDynamicArea and SecondDynamicArea numbered 0
 * to 2.
 */
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public enum CrossoutPo
    {
        None = -1,
        
        Both,

        FirstDynamicArea,

        SecondDynamicArea,
    }
}
