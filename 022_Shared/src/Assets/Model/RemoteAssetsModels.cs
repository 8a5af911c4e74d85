/*
 * Plain data classes for an asset manifest. The manifest has a version, groups that point to
 * packages through PackageReference.Ref, and packages whose versions carry a size, a Crc32 string
 * and a version string. ToString only prints an identifying field.
 */
namespace BRITEVEX.Shared.Assets.Model
{
    public class Assets
    {
        public string Version;
        public Group[] Groups;
        public Package[] Packages;

        public override string ToString()
        {
            return string.Format("Version: {0}", Version);
        }
    }

    public class Group
    {
        public string Id;
        public PackageReference[] Packages;

        public override string ToString()
        {
            return string.Format("Id: {0}", Id);
        }
    }

    public class Package
    {
        public string Id;
        public PackageVersion[] Versions;

        public override string ToString()
        {
            return string.Format("Id: {0}", Id);
        }
    }

    public class PackageVersion
    {
        public int Size;
        public string Crc32;
        public string Version;

        public override string ToString()
        {
            return string.Format("Size: {0}, Crc32: {1}, Version: {2}", Size, Crc32, Version);
        }
    }

    public class PackageReference
    {
        /// <summary>
        /// The id of a package referenced by a group; ToString labels it "Id".
        /// </summary>
        public string Ref;

        public override string ToString()
        {
            return string.Format("Id: {0}", Ref);
        }
    }
}
