/*
 * Defines a callback taking a current and a previous SpinResponse-derived value, contravariant in
 * that type.
 */
using ReelsEngine.BaseGame.ReelNetAPI;

namespace ReelsEngine.BaseGame.StateMachine.States
{
    public delegate void StateParamedAction<in T>(T current, T previous) where T : SpinResponse;
}
