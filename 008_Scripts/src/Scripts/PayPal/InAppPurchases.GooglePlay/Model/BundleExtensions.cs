/*
 * Extension helpers that read billing values from Android bundles and intents: a response code, a
 * list of strings, and a one-line debug text of all entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.OS;
using Java.Lang;
using Java.Util;
using StringBuilder = System.Text.StringBuilder;

namespace InAppPurchases.GooglePlay.Model
{
    public static class BundleExtensions
    {
        /// <summary>
        /// A missing code means OK. A Java Integer or Long is converted to int and cast to the
        /// enum, and any other type throws a RuntimeException.
        /// </summary>
        public static BillingResponseCode GetResponseCode(this Bundle bundle)
        {
            var value = bundle.Get(BundleKey.Code);

            if (value == null)
            {
                // If no value set for response code then success.
                return BillingResponseCode.OK;
            }

            if (value is Integer || value is Long)
            {
                return (BillingResponseCode) ((int) value);
            }

            throw new RuntimeException("Unexpected type for bundle response code.");
        }

        /// <summary>
        /// Same rules as the bundle version, but read from the intent's extras.
        /// </summary>
        public static BillingResponseCode GetResponseCode(this Intent intent)
        {
            var value = intent.Extras.Get(BundleKey.Code);

            if (value == null)
            {
                // If no value set for response code then success.
                return BillingResponseCode.OK;
            }

            if (value is Integer || value is Long)
            {
                return (BillingResponseCode)((int)value);
            }

            throw new RuntimeException("Unexpected type for intent response code.");
        }
        
        /// <summary>
        /// Expects a Java ArrayList under the key and copies each element, cast to string, into a
        /// new array of the same size.
        /// </summary>
        public static System.Collections.Generic.IList<string> GetStringList(this Bundle bundle, string key)
        {
            var list = (ArrayList)bundle.Get(key);
            var strings = new string[list.Size()];
            for (var i = 0; i < list.Size(); i++)
            {
                strings[i] = (string)list.Get(i);
            }
            return strings;
        }

        public static string ToDebugString(this Bundle bundle)
        {
            if (bundle == null) 
                return "(null)";

            var builder = new StringBuilder();
            builder.Append("Bundle[{");
            foreach (var key in bundle.KeySet())
            {
                builder.AppendFormat("{0}={1}, ", key, bundle.Get(key));
            }
            // The builder ends with a comma and a space, which TrimEnd removes. Keys A=1 and B=x
            // give Bundle[{A=1, B=x}], and an empty bundle gives Bundle[{}].
            return builder.ToString().TrimEnd(' ', ',') + "}]";
        }
    }
}
