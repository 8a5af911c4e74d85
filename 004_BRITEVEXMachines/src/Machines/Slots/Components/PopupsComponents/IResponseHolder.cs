/*
 * Read-only access to the current spin response and the one before it.
 */
using BRITEVEX.Machines.Networking.Model;

public interface IResponseHolder
{
    SpinResponseEx CurrentResponse { get; }
    SpinResponseEx PreviousResponse { get; }
}
