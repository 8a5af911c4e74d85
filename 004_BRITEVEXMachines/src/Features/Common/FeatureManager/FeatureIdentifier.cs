/*
 * Value identifier for a feature made of a name and a numeric id, used by the feature manager to
 * find features. Two identifiers are equal when their names match by ordinal string comparison and
 * their ids match; e.g. ("Bonus", 0) equals a new ("Bonus", 0) but not ("Bonus", 1).
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager
{
    using System;

    public sealed class FeatureIdentifier : IEquatable<FeatureIdentifier>
    {
        private readonly int _featureId;
        private readonly string _featureName;

        /// <summary>
        /// An omitted id is 0.
        /// </summary>
        public FeatureIdentifier(string featureName, int featureId = 0)
        {
            _featureName = featureName;
            _featureId = featureId;
        }

        public bool Equals(FeatureIdentifier other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return string.Equals(_featureName, other._featureName) && _featureId == other._featureId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FeatureIdentifier)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies the name hash by 397 and XORs the id. A null name contributes 0,
                // which matches Equals treating two null names as equal.
                return ((_featureName != null ? _featureName.GetHashCode() : 0) * 397) ^ _featureId;
            }
        }

        public override string ToString()
        {
            // E.g. name "Bonus" and id 2 give "Bonus, 2", the form that appears in the manager's
            // error messages.
            return $"{_featureName}, {_featureId}";
        }
    }
}
