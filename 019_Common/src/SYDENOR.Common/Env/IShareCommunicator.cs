/*
 * Share capability flag plus sharing text with an image file.
 */
namespace SYDENOR.Common.Env
{
    public interface IShareCommunicator
    {
        bool CanShare { get; }

        bool ShareTextWithImage(string subject, string text, string directory, string fileName);
    }
}
