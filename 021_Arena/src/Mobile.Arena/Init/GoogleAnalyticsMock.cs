/*
 * Satisfies the IGoogleAnalytics contract with methods whose bodies are empty, so screen, event,
 * timing, error, exception, variable and transaction calls return at once and record nothing.
 */
namespace BRITEVEX.Arena.Init
{
    using System;
    using BRITEVEX.Shared.Analytics;
    using BRITEVEX.Shared.Payments.Model;
    using BRITEVEX.Shared.Payments.Service;

    internal class GoogleAnalyticsMock : IGoogleAnalytics
    {
        #region Public Methods and Operators

        public void LogScreen(string screen)
        {
        }

        public void LogEvent(string category, string name)
        {
        }

        public void LogEvent(string category, string name, string label)
        {
        }

        public void LogEvent(string category, string name, string label, int value)
        {
        }

        public void LogTiming(TimeSpan time, string category, string variable, string label)
        {
        }

        public void LogError(string message)
        {
        }

        public void LogException(Exception ex)
        {
        }

        public void SetVariable(int index, string value)
        {
        }

        /// <summary>
        /// Takes the payment, product type and cost but neither reads them nor reports a
        /// transaction, so purchase flows that call it see no effect.
        /// </summary>
        public void SendTransaction(
            IPayment payment, string productType, double cost)
        {
        }
        #endregion
    }
}
