using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace InAppPurchases.Android.Common
{
	public class ServiceConnection<TService> : Java.Lang.Object, IServiceConnection where TService : class
	{
	    private readonly Func<IBinder, TService> _bind;
	    private readonly IServiceConnectionLogger _logger;
	    private readonly string _name;
		private TService _service;
        private ServiceBindState _state = ServiceBindState.NotBound;
        private TaskCompletionSource<TService> _bindTcs;
        private bool _disposed;
        private readonly bool _deadProxy;

        /// <summary>
        /// Raised when service is bound.
        /// </summary>
        public event Action Bound = delegate {};
        /// <summary>
        /// Raised when service is rebound.
        ///</summary>
        public event Action Rebound = delegate { };
        /// <summary>
        /// Raised when service is unbound.
        /// </summary>
        public event Action Unbound = delegate { };
        /// <summary>
        /// Raised when service is disposed.
        /// </summary>
        public event Action Disposed = delegate { };
        /// <summary>
        /// Reflects service active significance.<see cref="ServiceBindState"/>.
        /// </summary>
        public ServiceBindState State
        {
            get { return _state; }
        }

        /// <summary>
        /// Required constructor for handling object instance created by Android runtime.
        /// </summary>
        /// <param name="handle">Managed instance handle.</param>
        /// <param name="transfer">Ownership of handle.</param>
        public ServiceConnection(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
            _deadProxy = true;
        }

		/// <summary>Instantiates a new ServiceConnection.</summary>
        /// <param name="bind">
        /// A function invoke to bind the given service 
        /// and transform it to type of <see cref="TService"/>.
        /// </param>
        /// <param name="logger">An <see cref="IServiceConnectionLogger"/> implementation 
        /// to used for service connection execution logging.</param>
		public ServiceConnection (Func<IBinder, TService> bind, IServiceConnectionLogger logger)
		{
		    _bind = bind;
            _logger = logger;
			_name = GetType().FullName;
			_bindTcs = new TaskCompletionSource<TService>();
		}

        /// <summary>
        /// Gets an awaitable <see cref="Task{TResult}"/> of <see cref="TService"/>.
        /// </summary>
	    public Task<TService> GetService()
	    {
            if (_disposed)
            {
                _logger.Error("{0} is disposed.", _name);
                throw new ObjectDisposedException(
                    string.Format("{0} is disposed.", _name));
                
            }
            if(_service != null && _state == ServiceBindState.Bound)
            {
                return Task.FromResult(_service);
            }
            return _bindTcs.Task;
	    }

        /// <summary>Invoke by Android platform implementation when service is connected.</summary>
        /// <param name="name">Component name identifying the service.</param>
        /// <param name="service">Resolved service binder.</param>
		public void OnServiceConnected (ComponentName name, IBinder service)
		{
            if (_deadProxy)
            {
                return;
            }

		    _logger.Info("{0}.OnServiceConnected(ComponentName name = {1}, IBinder service)", 
		        _name, name == null ? "(null)" : name.ClassName);

            if (_disposed)
            {
                _logger.Error("{0}.OnServiceConnected called after disposed.", _name);
            }
		    var oldState = _state;
		    try
		    {
		        _service = _bind(service);
		        _state = ServiceBindState.Bound;
		        _bindTcs.SetResult(_service);
		    }
		    catch (Exception ex)
		    {
		        _logger.Error(
		            string.Format("{0}: Failed to bind service.", _name),
		            ex);
		        _service = null;
		        _state = ServiceBindState.BindFailedWithException;
		        _bindTcs.SetException(new ServiceBindException(
		            ServiceBindState.BindFailedWithException,
		            string.Format("{0}: Failed to bind service.", _name),
		            ex));
		    }
		    finally
		    {
		        _bindTcs = new TaskCompletionSource<TService>();
		    }
		    if (_state == ServiceBindState.Bound)
		    {
		        if (oldState == ServiceBindState.Bound)
		        {
		            Rebound();
		        }
		        else
		        {
		            Bound();
		        }
		    }
		}

        /// <summary>Invoke by Android platform implementation when service is disconnected.</summary>
        /// <param name="name">Component name identifying the service.</param>
		public void OnServiceDisconnected (ComponentName name)
		{
            if (_deadProxy)
            {
                return;
            }

            _logger.Info("{0}.OnServiceDisconnected(ComponentName name = {1})",
                _name, name == null ? "(null)" : name.ClassName);

            _service = null;
            _state = ServiceBindState.NotBound;
            Unbound();
		}

	    protected override void Dispose(bool disposing)
	    {
            if (_deadProxy)
            {
                return;
            }
            _disposed = true;
            _logger.Info("{0}.Dispose(bool disposing = {1})", _name, disposing);

	        if (disposing)
	        {
	            _service = null;
	            _state = ServiceBindState.Disposed;
                Disposed();
	        }
	        base.Dispose(disposing);
	    }
	}
}
