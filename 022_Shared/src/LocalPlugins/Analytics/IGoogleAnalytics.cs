using System;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Shared.Analytics
{
    public interface IGoogleAnalytics
    {
        void LogScreen(string screen);
        void LogEvent(string category, string name);
        void LogEvent(string category, string name, string label);
        void LogEvent(string category, string name, string label, int value);
        void LogTiming(TimeSpan time, string category, string variable, string label);
        void LogError(string message);
        void LogException(Exception ex);
        void SetVariable(int index, string value);
        /// <summary>
        /// Send Transaction Record for GA 
        /// These transactions will be presented in the transaction section in google analytics  
        /// </summary>
        /// <param name="payment">payment object</param>
        /// <param name="productType">buy source (replay bonus\respin\unlock\gold spin)
        /// Values represented in: PaymentFlowContext.PaymentPageType</param>
        /// <param name="cost">Cost of product IN USD!!!!</param>
        void SendTransaction(IPayment payment, string productType, double cost);
    }
}
