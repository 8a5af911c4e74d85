/*
 * Class with no members; its instances carry no data.
 */
namespace SM.TimeMachine.Api
{
    public class TimeMachinePaymentInfo
    {
    }
}
