/*
 * Compressed prefix tree mapping string keys to values. Each node stores a key fragment as a
 * Substring view (source string, start, length), so inserts slice keys without allocating new
 * strings. Children are indexed by the first character of their fragment. Insert walks down,
 * consuming each fully matched fragment and splitting a node when the key diverges partway through
 * it. Find treats the key as a prefix and returns every value stored at or below the node it
 * reaches; Count counts the nodes that hold data.
 */
using System;
using System.Collections.Generic;

namespace SYDENOR.Common
{
    public class PrefixTree<T>
    {
        readonly Node _root;

        public PrefixTree()
        {
            _root = new Node();
        }

        /// <summary>
        /// A repeated key overwrites the earlier data and still counts once. An empty key stores
        /// data on the root, and a null key throws NullReferenceException on str.Length.
        /// </summary>
        public void Insert(string key, T data)
        {
            Node.Add(_root, new Substring(key), data);
        }

        public int Count()
        {
            int count = 0;
            Node.Count(_root, ref count);
            return count;
        }

        /// <summary>
        /// Returns null when nothing matches, otherwise a lazy sequence. After inserting "car"=1
        /// and "cart"=2, Find("ca") yields 1 and then 2; Find("") yields every value; Find("cx")
        /// returns null.
        /// </summary>
        public IEnumerable<T> Find(string key)
        {
            Node node;
            if (Node.Find(_root, new Substring(key), out node))
            {
                return Node.GetData(node);
            }
            return null;
        }

        /// <summary>
        /// A default Substring has a null String and length 0, which is what the root node's key
        /// is.
        /// </summary>
        struct Substring
        {
            public readonly int Start;
            public readonly int Length;
            public readonly string String;

            public Substring(string str)
                : this(str, 0, str.Length)
            {}

            public Substring(string str, int start, int len)
            {
                String = str;
                Start = start;
                Length = len;
            }

            /// <summary>
            /// Returns the length of the common prefix, not a bool: "cart" against "care" gives 3.
            /// </summary>
            public int StartsWith(Substring otherStr)
            {
                int result;
                int maxLen = Math.Min(Length, otherStr.Length);
                for (result = 0; result < maxLen; result++)
                {
                    if (otherStr.String[result + otherStr.Start] != String[result + Start])
                    {
                        break;
                    }
                }

                return result;
            }

            public override string ToString()
            {
                return String.Substring(Start, Length);
            }
        }

        class Node
        {
            Dictionary<char, Node> _children;
            T _data;
            bool _hasData;
            Substring _key;

            public Node()
                : this(new Substring())
            { }

            Node(Substring key, T data = default(T))
            {
                _key = key;
                _data = data;
                _children = new Dictionary<char, Node>();
            }

            internal static void Add(Node node, Substring key, T data)
            {
                // The whole key has been consumed, so the data belongs to this node.
                if (key.Length == 0)
                {
                    node._data = data;
                    node._hasData = true;
                    return;
                }

                Node matchedNode;
                // Sibling fragments start with distinct characters, so at most one child can share
                // a prefix with the key.
                if (node._children.TryGetValue(key.String[key.Start],
                    out matchedNode))
                {
                    int matches = matchedNode._key.StartsWith(key);
                    // The child's whole fragment matched, so the search descends with the rest of
                    // the key.
                    if (matches == matchedNode._key.Length)
                    {
                        Add(matchedNode,
                             new Substring(key.String, key.Start + matches, key.Length - matches), data);
                        return;
                    }

                    // Partial match: inserting "cat" under a child "car" gives matches = 2. A new
                    // node "ca" takes the 'c' slot, the old node is trimmed to "r" beneath it, and
                    // "t" is then added as its sibling. The new node holds no data unless the key
                    // ends exactly there.
                    if (matches > 0)
                    {
                        // Create intermediate node
                        var newNode = new Node(new Substring(matchedNode._key.String, matchedNode._key.Start, matches));
                        // Update current node key
                        matchedNode._key = new Substring(matchedNode._key.String, matchedNode._key.Start + matches,
                            matchedNode._key.Length - matches);
                        newNode._children.Add(matchedNode._key.String[matchedNode._key.Start], matchedNode);

                        // The new node begins at the same character as the old one, so this
                        // overwrites the parent's existing slot.
                        node._children[newNode._key.String[newNode._key.Start]] = newNode;

                        Add(newNode, new Substring(key.String, key.Start + matches, key.Length - matches), data);
                        return;
                    }
                }
                else
                {
                    // No child starts with this character, so the whole remainder becomes one
                    // leaf.
                    var leafNode = new Node(key, data);
                    leafNode._hasData = true;
                    node._children.Add(key.String[key.Start], leafNode);
                }
            }
            public override string ToString()
            {
                return _key.ToString();
            }

            /// <summary>
            /// The key may end partway through a child's fragment; that child counts as the match
            /// because every key below it extends the searched prefix.
            /// </summary>
            internal static bool Find(Node node, Substring key, out Node result)
            {
                if (key.Length == 0)
                {
                    result = node;
                    return true;
                }

                Node matchedNode;
                if (node._children.TryGetValue(key.String[key
                    .Start], out matchedNode))
                {
                    int matches = matchedNode._key.StartsWith(key);
                    if (matches == matchedNode._key.Length)
                    {
                        return Find(matchedNode,
                            new Substring(key.String, key.Start + matches, key.Length - matches),
                            out result);
                    }

                    // The key matched only part of the fragment and still has characters left, so
                    // it diverges and nothing is found.
                    if (matches > 0 &&
                        (key.Length - matches == 0))
                    {
                        result = matchedNode;
                        return true;
                    }
                }

                result = null;
                return false;
            }

            internal static IEnumerable<T> GetData(Node node)
            {
                // A node's own value is yielded before its children's values, and children come in
                // dictionary enumeration order.
                if (node._hasData)
                    yield return node._data;

                foreach (var child in node._children)
                {
                    foreach (T d in GetData(child.Value))
                        yield return d;
                }
            }

            /// <summary>
            /// Only nodes holding data are counted, so intermediate nodes created by splits are
            /// skipped.
            /// </summary>
            internal static void Count(Node node, ref int count)
            {
                if (node._hasData)
                    count++;
                foreach (var child in node._children)
                {
                    Count(child.Value, ref count);
                }
            }
        }
    }
}
