/*
 * Describes one downloadable file of a bundle, adding a version, type, hash, criticality flag and
 * a pending Update replacement to the int-keyed base resource. Url and FileName come from private
 * fields set in the constructor, and afterwards only the url can change, through UpdateUrl.
 */
using RemoteResources;
using SYDENOR.Common.Logging;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResource : RemoteResource<int>, ICanClone<RemoteResource>
	{
		public string ResourceVersion;
		public RemoteResourceType RemoteResourceType;
		public string Hash;
		public bool IsCritical;
		public RemoteResource Update;

		private string _url;
		private string _fileName;

		public RemoteResource( string url, string fileName )
		{
			_url = url;
			_fileName = fileName;
		}

		public override string Url
		{
			get { return _url; }
		}

		public void UpdateUrl(string url)
		{
			_url = url;
		}

		public override string FileName
		{
			get { return _fileName; }
		}

		/// <summary>
		/// Shallow copy: the clone shares Update and all other references with this object.
		/// </summary>
		public RemoteResource Clone()
		{
			return ((RemoteResource)MemberwiseClone());
		}

		public void CopyTo( RemoteResource other )
		{
			other._url = Url;
			other.BundleId = BundleId;
			other._fileName = FileName;
			other.Offset = Offset;
			other.Size = Size;

			other.ResourceVersion = ResourceVersion;
			other.RemoteResourceType = RemoteResourceType;
			other.Hash = Hash;
		    other.IsCritical = IsCritical;
			other.Update = Update;
		}
	}
}
