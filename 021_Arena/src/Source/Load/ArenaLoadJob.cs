/*
 * Builds the top and bottom panel controllers on a long-running task and exposes them through Top
 * and Bottom. Discard disposes both. If building fails after cancellation was requested, whatever
 * was built is disposed and the cancellation is rethrown. Other failures are logged and rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Ext;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Load
{
	public class ArenaLoadJob : ILoadJob
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("ArenaLoadJob");
		private readonly ControllerFactory _controllerFactory;

		public ArenaLoadJob(ControllerFactory controllerFactory)
		{
			_controllerFactory = controllerFactory;
		}

		public Task Load(CancellationToken cancellation)
		{
			return TaskUtils.RunLong(() =>
			{
				Log.Info(LogCategory.Application | LogCategory.Init, "Running job...");
				try
				{
					Top = _controllerFactory.CreateEx<TopPanelController>().Build();
					Bottom = _controllerFactory.CreateEx<BottomPanelController>().Build();
				}
				catch (Exception ex)
				{
					// Cancellation is checked only here, so it is reported only when a build
					// throws.
					if (cancellation.IsCancellationRequested)
					{
						// Bottom may be null if the Top build failed.
						Top.DisposeIfNotNull();
						Bottom.DisposeIfNotNull();
						Log.Trace(LogCategory.Application | LogCategory.Init, "Job cancelled");
						throw new OperationCanceledException();
					}
					Log.Warn(LogCategory.Application | LogCategory.Init, "Failed to running job", ex);
					throw;
				}

				Log.Info(LogCategory.Application | LogCategory.Init, "Complete!");
			}, cancellation);
		}

		/// <summary>
		/// Call this only after Load succeeded, or Top or Bottom may be null.
		/// </summary>
		public void Discard()
		{
			Bottom.Dispose();
			Top.Dispose();
		}

		public TopPanelController Top { get; private set; }
		public BottomPanelController Bottom { get; private set; }
	}
}
