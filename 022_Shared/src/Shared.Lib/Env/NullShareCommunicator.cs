// ReSharper disable once CheckNamespace

namespace SYDENOR.Common.Env
{
    public class NullShareCommunicator : IShareCommunicator
    {
        /// <summary>
        /// Returns true without sharing anything, while CanShare reports false.
        /// </summary>
        public bool ShareTextWithImage(string subject, string text, string directory, string fileName) => true;

        public bool CanShare => false;
    }
}
