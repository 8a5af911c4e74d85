/*
 * Size classes numbered from 1, so the default value 0 matches no member.
 */
namespace BRITEVEX.Payments.API.Model
{
    public enum ScreenResolutionType
    {
        Small = 1,
        Medium,
        Big
    }
}
