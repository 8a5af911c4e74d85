/*
 * Reads the default user-agent string by creating a temporary WebView through the supplied UI task
 * scheduler, since WebView must be built on the UI thread. Any exception yields an empty string
 * rather than a faulted task.
 */
using Android.Content;
using Android.Webkit;
using System;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Android.Common
{
	public partial class UserAgentProvider
	{
		private readonly Context _context;
		private readonly TaskFactory _taskFactory;

		public UserAgentProvider(Context context, TaskScheduler uiTaskScheduler)
		{
			_context = context;
			_taskFactory = new TaskFactory(uiTaskScheduler);
		}

		public Task<string> GetUserAgent()
		{
			return _taskFactory.StartNew(() =>
			{
				try
				{
					using (var webView = new WebView(_context))
					{
						return webView.Settings.UserAgentString;
					}
				}
				catch (Exception)
				{
					return string.Empty;
				}
			});
		}
	}
}
