/*
 * Defines sending text by SMS, email or WhatsApp, with flags reporting whether each channel is
 * available.
 */
namespace SYDENOR.Common.Env
{
    public interface ITextCommunicator
    {
        void SendSms(string text);
        void SendEmail(string title, string body);
        void SendWhatsApp(string message);
        bool CanSendSms { get; }
        bool CanSendEmail { get; }
        bool IsWhatsAppSupported { get; }
        bool CanSendWhatsApp { get; }
    }
}
