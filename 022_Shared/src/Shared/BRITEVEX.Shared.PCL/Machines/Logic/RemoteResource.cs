/*
 * Adds version, type, hash, criticality and a pending Update to the generic resource, together
 * with copying. Clone is shallow, so a clone shares its Update object. CopyTo writes every field,
 * including the base ones, into an existing instance.
 */
using RemoteResources;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResource : RemoteResource<int>, ICanClone<RemoteResource>
    {
        public string ResourceVersion;
        public RemoteResourceType RemoteResourceType;
        public string Hash;
        /// <summary>
        /// Represents the resource became (or already was) critical in this version
        /// </summary>
        public bool IsCritical;

        public RemoteResource Update;

        public RemoteResource Clone()
        {
            return (RemoteResource) MemberwiseClone();
        }

        /// <summary>
        /// A new field must also be added here, or UpdateResource and the bundle updater will drop
        /// it when they copy.
        /// </summary>
        public void CopyTo(RemoteResource other)
        {
            other.Url = Url;
            other.BundleId = BundleId;
            other.FileName = FileName;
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
