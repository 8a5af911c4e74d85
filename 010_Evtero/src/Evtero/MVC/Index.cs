/*
 * Immutable-from-outside cell address of row, column and owning model, with value equality.
 * Equality and the == operators compare row, column and the model reference, so equal cells from
 * different models are not equal.
 */
using System;

namespace Evtero.MVC
{
    public sealed class Index : IEquatable<Index>
    {
        public Index(int row, int column) : this(row, column, null)
        {
        }

        /// <summary>
        /// Same as the other constructors, only with the model given first.
        /// </summary>
        public Index(AbstractModel model, int row, int column) : this(row, column, model)
        {
        }

        public Index(int row, int column, AbstractModel model)
        {
            Row = row;
            Column = column;
            Model = model;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public AbstractModel Model { get; private set; }

        public bool IsValid
        {
            // Requires a model and both coordinates inside its current counts, so an index can
            // become invalid when the model shrinks.
            get { return Model != null && Row >= 0 && Column >= 0 && Row < Model.RowsCount && Column < Model.ColumnsCount; }
        }

        public bool Equals(Index other)
        {
            return !ReferenceEquals(other, null) && Row == other.Row && Column == other.Column && Model == other.Model;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Index);
        }

        /// <summary>
        /// Leaves the model out of the hash; indices with equal row and column in different models
        /// collide in hash tables yet still compare unequal.
        /// </summary>
        public override int GetHashCode()
        {
            return (Row * 397) ^ Column;
        }

        public static bool operator ==(Index a, Index b)
        {
            // Two null references are equal, and a null is never equal to a non-null index.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Index a, Index b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return "(" + Row + ", " + Column + ")";
        }
    }
}
