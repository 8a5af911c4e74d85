/*
 * Lets several handlers answer one automation call: SendCall invokes each handler attached to Call
 * in order, with the same path and data, and returns the last non-empty reply, or an empty string
 * if none replies.
 */
using System;
using BRITEVEX.Contracts.Common;
using XLog;

namespace BRITEVEX.Arena.Dev
{
    public class AutomationAPI : IAutomationAPI
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("AutomationAPI", null);

        public String SendCall(string path, string data)
        {
            string result = string.Empty;
            foreach (Delegate d in Call.GetInvocationList())
            {
                try
                {
                    // A handler that throws, or returns null so that ToString throws, is logged
                    // and skipped without stopping the loop over the remaining handlers.
                    string processedResult = d.DynamicInvoke(path, data).ToString();

                    if (!string.IsNullOrEmpty(processedResult))
                    {
                        result = processedResult;
                    }
                }
                catch (Exception e)
                {
                    Log.Error("Error Call handling in AutomationAPI.", e);
                }
            }
            return result;
        }
        public event Func<string, string, string> Call = (s, s1) => string.Empty;
    }
}
