/*
 * Opens external messaging apps for SMS, email and WhatsApp by building Android intents from the
 * given text and starting them on the activity passed to the constructor. The Can* properties let
 * callers check first whether a channel can be used. SMS counts as available when the telephony
 * service reports a network operator name, and WhatsApp when its package is installed. Email and
 * WhatsApp support are always reported as true. Every send goes through the private StartActivity
 * helper, which swallows ActivityNotFoundException, so a missing handler gives neither an error
 * nor any feedback.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Telephony;
using Android.Net;
using SYDENOR.Common.Env;

namespace BRITEVEX.Android.Common
{
    class AndroidTextCommunicator : ITextCommunicator
    {
        private const string WhatsAppPackageName = "com.whatsapp";

        private readonly Activity _activity;

        public AndroidTextCommunicator(Activity activity)
        {
            _activity = activity;
        }

        public void SendSms(string text)
        {
            Intent sendIntent = new Intent(Intent.ActionView);
            sendIntent.SetType("vnd.android-dir/mms-sms");
            sendIntent.SetData(Uri.Parse("sms:"));
            // The body goes under both "sms_body" and the standard text extra, so the receiving
            // messaging app finds the text whichever of the two keys it reads.
            sendIntent.PutExtra("sms_body", text); 
            sendIntent.PutExtra(Intent.ExtraText, text); 
            StartActivity(sendIntent);
        }

        public void SendEmail(string title, string body)
        {
            Intent email = new Intent(Intent.ActionSend);
            email.PutExtra(Intent.ExtraSubject, title);
            email.PutExtra(Intent.ExtraText, body);
            email.SetType("message/rfc822");
            StartActivity(email);
        }

        public void SendWhatsApp(string message)
        {
            Intent whatsApp = new Intent(Intent.ActionSend);
            whatsApp.PutExtra(Intent.ExtraText, message);
            whatsApp.SetType("text/plain");
            // Tying the intent to the WhatsApp package skips the app chooser. If WhatsApp is
            // absent, the start fails and StartActivity ignores the failure, so callers should
            // check CanSendWhatsApp first.
            whatsApp.SetPackage(WhatsAppPackageName);
            StartActivity(whatsApp);
        }

        public bool CanSendSms
        {
            get
            {
                TelephonyManager telephonyManager = (TelephonyManager)_activity.GetSystemService(Context.TelephonyService);
                string phoneOperator = telephonyManager.NetworkOperatorName;
                // An empty or whitespace operator name makes SMS count as unavailable.
                return !string.IsNullOrWhiteSpace(phoneOperator);
            }
        }

        public bool CanSendEmail
        {
            get { return true; }
        }

        public bool IsWhatsAppSupported
        {
            get { return true; }
        }

        public bool CanSendWhatsApp
        {
            get { return IsAppInstalled(WhatsAppPackageName); }
        }

        private void StartActivity(Intent intent)
        {
            try
            {
                _activity.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
            }
        }

        private bool IsAppInstalled(string uri)
        {
            PackageManager pm = _activity.PackageManager;
            try
            {
                // The returned package info is discarded: only whether the lookup throws decides
                // the result.
                pm.GetPackageInfo(uri, PackageInfoFlags.Activities);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }
    }
}
