/*
 * Lists countdown modes, numbered 0 to 2 in declared order.
 */
namespace SYDENOR.Common.Utils
{
    public enum CountDownMode
    {
        Immidiately,
        Manualy,
        Seconds // value chosen
    }
}
