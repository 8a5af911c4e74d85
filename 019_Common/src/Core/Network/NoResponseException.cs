namespace Core.Network
{
    /// <summary>
    /// No answer came because the device has no connection (found before the request goes out, so local): the
    /// Core network layer's name of SYDENOR.Common.Network.NoResponseException, as FriendPassingNotificationController
    /// throws it when the network status monitor says the device is offline.
    /// </summary>
    public class NoResponseException : SYDENOR.Common.Network.NoResponseException
    {
        public NoResponseException(string message) : base(message, true)
        {
        }
    }
}
