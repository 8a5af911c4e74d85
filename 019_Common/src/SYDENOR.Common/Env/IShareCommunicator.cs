namespace SYDENOR.Common.Env
{
    /// <summary>Shares a text with an image file through the platform's share sheet (the platform supplies it;
    /// BootstrapperBase registers NullShareCommunicator where there is none).</summary>
    public interface IShareCommunicator
    {
        /// <summary>Whether the platform can share at all.</summary>
        bool CanShare { get; }

        /// <summary>Shares <paramref name="text"/> under <paramref name="subject"/> with the image
        /// <paramref name="fileName"/> in <paramref name="directory"/>; true when the share was handed on.</summary>
        bool ShareTextWithImage(string subject, string text, string directory, string fileName);
    }
}
