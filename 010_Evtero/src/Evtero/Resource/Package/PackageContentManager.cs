using Evtero.Content;

namespace Evtero.Resource.Package
{
	/// <summary>A content manager reading its assets out of a binary package; disposing it unloads them and closes the package.</summary>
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
