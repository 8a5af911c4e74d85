using System;
using RemoteResources;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class VersionComparer : IVersionComparer<RemoteResource>
	{
		public int Compare(RemoteResource resourceA, RemoteResource resourceB)
		{
			var aVersion = resourceA.ResourceVersion;
			var bVersion = resourceB.ResourceVersion;
			return Compare(aVersion, bVersion);
		}

		public int CompareVersions(string versionA, string versionB)
		{
			return Compare(versionA, versionB);
		}

		public static int Compare(string versionA, string versionB)
		{
			Version vA;
			// Version.TryParse fails on null, empty or malformed text, so "abc" compares equal to
			// "0.0".
			if (!Version.TryParse(versionA, out vA))
			{
				vA = new Version(0, 0, 0, 0);
			}
			Version vB;
			if (!Version.TryParse(versionB, out vB))
			{
				vB = new Version(0, 0, 0, 0);
			}

			return Compare(vA, vB);
		}

		public static int Compare(Version a, Version b)
		{
			// Unspecified components are -1 in System.Version, so "1.2" would sort before "1.2.0";
			// mapping them to 0 makes the two compare equal.
			a = new Version(
				a.Major == -1 ? 0 : a.Major,
				a.Minor == -1 ? 0 : a.Minor,
				a.Build == -1 ? 0 : a.Build,
				a.Revision == -1 ? 0 : a.Revision);

			b = new Version(
				b.Major == -1 ? 0 : b.Major,
				b.Minor == -1 ? 0 : b.Minor,
				b.Build == -1 ? 0 : b.Build,
				b.Revision == -1 ? 0 : b.Revision);

			return a.CompareTo(b);
		}
	}
}
