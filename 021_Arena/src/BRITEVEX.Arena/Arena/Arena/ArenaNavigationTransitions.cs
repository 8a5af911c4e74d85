/*
 * Gives screen transitions a named source whose identity is its text, so two instances built from
 * the same string compare equal and hash alike. Code can use the four shared instances or create
 * new ones, and comparisons still work by value rather than by reference.
 */
using System;

namespace BRITEVEX.Arena.Arena.Arena
{
    /// <summary>
    /// Arena Navigation screen transition source
    /// </summary>
    public class ArenaNavigationSource : IEquatable<ArenaNavigationSource>
    {
        #region Another types of screen transition source

        /// <summary>
        /// Shared predefined sources. Because equality is by text, `new
        /// ArenaNavigationSource("Game") == Game` is true.
        /// </summary>
        public static readonly ArenaNavigationSource Other = new ArenaNavigationSource("Other");
        public static readonly ArenaNavigationSource Game = new ArenaNavigationSource("Game");
        public static readonly ArenaNavigationSource Login = new ArenaNavigationSource("Login");
        public static readonly ArenaNavigationSource Arena = new ArenaNavigationSource("Arena");

        #endregion

        /// <summary>
        /// This text drives ToString, equality and hashing. It may be null; hashing maps null to 0.
        /// </summary>
        private readonly string _source;

        #region Ctors

        public ArenaNavigationSource(string source)
        {
            _source = source;
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return _source;
        }

        public bool Equals(ArenaNavigationSource other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the text ordinally and case-sensitively, so "Game" and "game" are different
            // sources.
            return string.Equals(_source, other._source);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ArenaNavigationSource);
        }

        public override int GetHashCode()
        {
            // Equal texts give equal hashes, which keeps instances usable as dictionary keys.
            return (_source != null ? _source.GetHashCode() : 0);
        }

        public static bool operator ==(ArenaNavigationSource left, ArenaNavigationSource right)
        {
            // Calls the static object.Equals(object, object). Two nulls are equal and one null is
            // unequal; otherwise it calls the virtual Equals and ends in the typed comparison.
            return Equals(left, right);
        }

        public static bool operator !=(ArenaNavigationSource left, ArenaNavigationSource right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
