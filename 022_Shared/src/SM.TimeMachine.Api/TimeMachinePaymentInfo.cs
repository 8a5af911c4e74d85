namespace SM.TimeMachine.Api
{
    // A delayed time-machine payment; the slot component only hands it back to the service to cancel it.
    public class TimeMachinePaymentInfo
    {
    }
}
