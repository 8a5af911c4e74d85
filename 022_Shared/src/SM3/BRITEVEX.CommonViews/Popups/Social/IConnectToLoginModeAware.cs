namespace BRITEVEX.CommonViews.Popups.Social
{
    // A view offering social login buttons; each login-mode binder looks for its own IConnectTo...Aware on it
    // (Facebook, Apple, Mailru, ...) and binds to that event.
    public interface IConnectToLoginModeAware
    {
    }
}
