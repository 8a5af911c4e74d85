/*
 * Chooses the HTTP proxy for outgoing requests. A custom address set through UseProxy takes
 * precedence over the device proxy. The device proxy is read from Android settings at construction
 * and replaced whenever the network connection manager raises its proxy-change event. Configure
 * walks a handler chain through DelegatingHandler inner handlers and puts the proxy on an
 * HttpClientHandler that has none yet. Dispose detaches from the manager's event.
 */
using System;
using System.Net;
using System.Net.Http;
using Android.Content;
using SYDENOR.Common.Network;
using XLog;

namespace BRITEVEX.Android.Common
{
	public class AndroidProxyConfigurator : IProxyConfigurator, IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(typeof(AndroidProxyConfigurator).Name);

		private readonly INetworkConnectionManager _networkConnectionManager;
		private WebProxy _systemProxy;
		private WebProxy _customProxy;
		private bool _isSystemProxy;

		public AndroidProxyConfigurator(Context context, INetworkConnectionManager networkConnectionManager)
		{
			var proxySettings = AndroidConnectionManager.GetProxySettings(context);
			var proxyHost = proxySettings.Item1;
			var proxyPort = proxySettings.Item2;
			// An empty host or a port of -1 means the device has no proxy, so _systemProxy stays
			// null and only a custom proxy can apply.
			_systemProxy = !string.IsNullOrEmpty(proxyHost) && proxyPort != -1 ? new WebProxy(proxyHost, proxyPort) : null;
			_networkConnectionManager = networkConnectionManager;
			_networkConnectionManager.ProxyChanged += OnProxyChanged;
		}

		/// <summary>
		/// Starts with an empty delegate so it can be raised without a null check even when nobody
		/// has subscribed.
		/// </summary>
		public event Action ProxyChanged = delegate { };

		public void Dispose()
		{
			_networkConnectionManager.ProxyChanged -= OnProxyChanged;
		}

		private void OnProxyChanged(string host, int port)
		{
			Log.Info($"ProxyChanged(string host = \"{host ?? "(null)"}\", int port = {port})");
			_systemProxy = !string.IsNullOrEmpty(host) && port != -1 ? new WebProxy(host, port) : null;
			// Raised only after _systemProxy holds the new value, so listeners that call Configure
			// pick it up.
			ProxyChanged();
		}

		public bool IsProxySupported { get { return true; } }

		public bool IsSystemProxy { get { return _isSystemProxy; } }

		public void UseProxy(string proxyAddress)
		{
			_isSystemProxy = false;
			_customProxy = new WebProxy(proxyAddress);
		}

		public void UseSystemProxy()
		{
			_isSystemProxy = true;
			// With the custom proxy cleared, Configure falls back to _systemProxy, which may be
			// null, meaning no proxy at all.
			_customProxy = null;
		}

		public HttpMessageHandler Configure(HttpMessageHandler handler)
		{
			var proxy = _customProxy ?? _systemProxy;
			if (proxy != null)
			{
				return Configure(handler, proxy);
			}
			return handler;
		}

		private HttpMessageHandler Configure(HttpMessageHandler handler, IWebProxy proxy)
		{
			var httpHandler = handler as HttpClientHandler;
			if (httpHandler != null)
			{
				// A proxy already on the handler is kept. Setting one after the handler has sent
				// requests throws InvalidOperationException, which is logged and ignored.
				if (httpHandler.Proxy == null)
				{
					try
					{
						httpHandler.Proxy = proxy;
					}
					catch (InvalidOperationException ex)
					{
						Log.Debug("Failed to set proxy, seems like handler already have sent any requests.", ex);
					}
				}
			}
			else
			{
				var httpMessageHandler = handler as DelegatingHandler;
				if (httpMessageHandler != null)
				{
					if (httpMessageHandler.InnerHandler != null)
					{
						// Recurses down the delegating chain until it reaches an HttpClientHandler
						// or a handler of another type.
						httpMessageHandler.InnerHandler = Configure(httpMessageHandler.InnerHandler, proxy);
					}
				}
			}

			return handler;
		}
	}
}
