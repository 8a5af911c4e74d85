namespace BRITEVEX.Machines.Networking.Common
{
    // Summary:
    //     Result state that determines the states of the request
    public enum ResultState
    {
        // Summary:
        //     The request was cancelled by user inputs or game logic
        Cancelled = 0,
        // Summary:
        //     The request was completed and reponse should be ready
        Completed = 1,
        // Summary:
        //     The request is invalid due to network parsing or game data configuration errors
        Invalid = 2
    }
    // Summary:
    //     Request Result of a Machine Spin Request
    public interface IMachinesRequestResult<out T> : IMachinesRequestResult
    {
        // Summary:
        //     Response from the server
        T Result { get; }

    }
    // Summary:
    //     Base request result of a Machine Request
    public interface IMachinesRequestResult
    {
        // Summary:
        //     Result State snapshot when the request finished.
        ResultState State { get; }

    }
}
