/*
 * Content manager that loads from a package storage. Only disposal through IDisposable also
 * disposes the package; a direct Dispose call runs only ContentManager's method.
 */
using Evtero.Content;

namespace Evtero.Resource.Package
{
	public class PackageContentManager : ContentManager, System.IDisposable
	{
		private readonly PackageStorage _package;

		public PackageContentManager(Game game, PackageStorage package) : base(game, package)
		{
			_package = package;
		}

		public PackageStorage Package
		{
			get { return _package; }
		}

		void System.IDisposable.Dispose()
		{
			Dispose();
			_package.Dispose();
		}
	}
}
