/*
 * Steps through a LinkedList in a circle, so moving past either end wraps to the other end. The
 * node must belong to a list, and in a one-node list both methods return the node itself.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Common
{
    public static class LinkedListCircularExtensions
    {
        public static LinkedListNode<T> NextOrFirst<T>(this LinkedListNode<T> current)
        {
            return current.Next ?? current.List.First;
        }

        public static LinkedListNode<T> PreviousOrLast<T>(this LinkedListNode<T> current)
        {
            return current.Previous ?? current.List.Last;
        }
    }
}
