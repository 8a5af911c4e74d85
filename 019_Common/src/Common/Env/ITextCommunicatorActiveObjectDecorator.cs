/*
 * Wraps another ITextCommunicator so that its calls run on a given TaskScheduler. The send methods
 * queue the work and return at once without waiting for it. The Can* getters queue a read and
 * block the calling thread until that read finishes on the target scheduler.
 */
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;

namespace SYDENOR.Common.Env
{
    public class ITextCommunicatorActiveObjectDecorator : ITextCommunicator
    {
        private readonly TaskFactory _taskFactory;
        private readonly ITextCommunicator _communicator;

        public ITextCommunicatorActiveObjectDecorator(ITextCommunicator communicator, TaskScheduler taskScheduler)
        {
            // Every task started through this factory runs on the scheduler passed in.
            _taskFactory = new TaskFactory(taskScheduler);
            _communicator = communicator;
        }

        public void SendSms(string text)
        {
            // The returned task is discarded, so an exception from the inner call never reaches
            // this caller.
            _taskFactory.StartNew(() => _communicator.SendSms(text));
        }

        public void SendEmail(string title, string body)
        {
            _taskFactory.StartNew(() => _communicator.SendEmail(title, body));
        }

        public void SendWhatsApp(string message)
        {
            _taskFactory.StartNew(() => _communicator.SendWhatsApp(message));
        }

        public bool CanSendSms
        {
            get
            {
                // Blocks on Result until the read completes on the target scheduler; an exception
                // inside is rethrown wrapped in AggregateException.
                var t = _taskFactory.StartNew(() => _communicator.CanSendSms);
                return t.Result;
            }
        }
        public bool CanSendEmail
        {
            get
            {
                var t = _taskFactory.StartNew(() => _communicator.CanSendEmail);
                return t.Result;
            }
        }
        public bool IsWhatsAppSupported
        {
            get
            {
                // Unlike the other flags, this one is read directly on the calling thread.
                return _communicator.IsWhatsAppSupported;
            }
        }

        public bool CanSendWhatsApp
        {
            get
            {
                var t = _taskFactory.StartNew(() => _communicator.CanSendWhatsApp);
                return t.Result;
            }
        }
    }
}
