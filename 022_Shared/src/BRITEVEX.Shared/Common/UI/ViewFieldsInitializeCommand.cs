/*
 * Fills an object's null node-typed fields from a scene tree by name. Execute first indexes every
 * node with a nonblank Id under the root, keyed by an underscored form of the Id with its first
 * letter lower-cased. It then parses the extra lookup triples and walks the owner's fields. A
 * field whose name is not a key is resolved through GetNode, which searches under a parent named
 * by the triples and caches what it finds in Nodes. GetNode relies on the state that Execute sets
 * up.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Evtero.Components;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI
{
    public class ViewFieldsInitializeCommand
    {
        public Dictionary<string, object> Nodes;
        protected Dictionary<string, NodeFindInfo> TemporaryFindInfoMap;
        private AbstractNode _sceneObject;

        public ViewFieldsInitializeCommand()
        {
            Nodes = new Dictionary<string, object>(0);
        }

        public void Execute(object fieldsOwner, AbstractNode rootNode, AbstractNode sceneObject, params string[] info)
        {
            _sceneObject = sceneObject;
            Nodes = FindAllNodesWithIds(rootNode);
            TemporaryFindInfoMap = ParseInfoMap(info);
            FillAllFields(fieldsOwner, Nodes);
        }

        private void FillAllFields(object fieldsOwner, Dictionary<string, object> allNodes)
        {
            // Only fields that are still null are filled, so values already assigned are left
            // alone, and value-type fields are always skipped.
            foreach (var f in fieldsOwner.GetType().GetRuntimeFields().Where(f => f.GetValue(fieldsOwner) == null))
            {
                FindNodeAndSetToField(fieldsOwner, f, allNodes);
            }
        }

        private void FindNodeAndSetToField(object fieldOwner, FieldInfo fieldInfo, Dictionary<string, object> allNodes)
        {
            var key = fieldInfo.Name;
            var fieldType = fieldInfo.FieldType;

            // A field is considered only if its type derives from AbstractNode or its type name
            // contains IReadOnlyCollection; GetNode resolves the latter to all matches of the
            // local id.
            if (!fieldType.GetTypeInfo().IsSubclassOf(typeof(AbstractNode)) && !fieldType.Name.Contains("IReadOnlyCollection"))
            {
                return;
            }
            
            object node;
            if (!allNodes.TryGetValue(key, out node))
            {
                node = GetType()
                    .GetRuntimeMethod("GetNode", new[] { typeof(string) })
                    .MakeGenericMethod(fieldType)
                    .Invoke(this, new object[] { key });
            }

            if (node != null)
            {
                fieldInfo.SetValue(fieldOwner, node);
            }
        }

        public T GetNode<T>(string fullId) where T : class
        {
            // Reserved key that returns the sceneObject passed to Execute, which does not have to
            // be part of the tree.
            if (fullId == "_sceneObject")
            {
                return _sceneObject as T;
            }
            
            if (Nodes.ContainsKey(fullId))
            {
                return Nodes[fullId] as T;
            }

            NodeFindInfo fullIdInfo;
            if (TemporaryFindInfoMap.TryGetValue(fullId, out fullIdInfo))
            {
                // The parent is resolved by this same method, so a parent can itself be defined by
                // another triple.
                var parentNode = GetNode<ContainerNode>(fullIdInfo.ParentGlobalId);
                object childNode;

                var nodeType = typeof(T);

                if (nodeType.FullName.Contains("IReadOnlyCollection"))
                {
                    var arrayType = nodeType.GenericTypeArguments[0];
                    childNode = typeof(ContainerNode)
                        .GetRuntimeMethod("FindAllById", new[] { typeof(string) })
                        .MakeGenericMethod(arrayType)
                        .Invoke(parentNode, new[] { fullIdInfo.LocalId });
                }
                else
                {
                    childNode = parentNode.FindById<T>(fullIdInfo.LocalId);
                }
                
                // The result is cached even when it is null, so a later request for the same id
                // returns null without searching again.
                Nodes[fullId] = childNode;
                return childNode as T;
            }

            return default(T);
        }

        public static Dictionary<string, NodeFindInfo> ParseInfoMap(params string[] info)
        {
            // Entries come as triples of global id, parent global id and local id; a duplicate
            // global id makes Add throw.
            if (info.Length % 3 != 0)
            {
                throw new ArgumentException("Info length should be info.lenght % 3 == 0");
            }
            var map = new Dictionary<string, NodeFindInfo>(info.Length / 3);
            for (int i = 0; i < info.Length; i += 3)
            {
                var globalId = info[i];
                var parentGlobalId = info[i+1];
                var localId = info[i+2];
                if (string.IsNullOrWhiteSpace(localId))
                {
                    // A blank local id is derived from the global id by dropping its first
                    // character and upper-casing the next one, so "_playButton" gives
                    // "PlayButton". The global id needs at least two characters.
                    localId = globalId[1].ToString().ToUpperInvariant() + globalId.Substring(2, globalId.Length - 2);
                }
                
                map.Add(globalId, new NodeFindInfo{ LocalId = localId, ParentGlobalId = parentGlobalId});
            }
            return map;
        }
        
        public static Dictionary<string, object> FindAllNodesWithIds(AbstractNode rootNode)
        {
            var map = new Dictionary<string, object>(10);
            foreach (var node in FindAllBFS(rootNode))
            {
                if (!string.IsNullOrWhiteSpace(node.Id?.String))
                {
                    var key = ToUnderscoredWithLowerCasedFirstLetter(node.Id.String);
                    // For duplicate keys, the first node in traversal order is kept.
                    if (!map.ContainsKey(key))
                    {
                        map.Add(key, node);
                    }
                }
            }
            return map;
        }

        private static List<AbstractNode> FindAllBFS(AbstractNode node)
        {
            var allNodes = new List<AbstractNode>(20);
            Queue<GameComponent> queue = new Queue<GameComponent>();
            queue.Enqueue(node);
            while (queue.Count > 0)
            {
                // Children that are not AbstractNode are dropped, and their subtrees are not
                // searched.
                var current = queue.Dequeue() as AbstractNode;
                if (current != null)
                {
                    var containerNode = current as ContainerNode;
                    if (containerNode != null)
                    {
                        // Children are queued last to first, so nodes are visited level by level
                        // and, among siblings, from the highest index down. A shallower node or a
                        // later sibling therefore wins a duplicate key.
                        for (int i = containerNode.Children.Count - 1; i >= 0 ; i--)
                        {
                            queue.Enqueue(containerNode.Children[i]);
                        }
                    }

                    if(!string.IsNullOrWhiteSpace(current.Id?.String))
                        allNodes.Add(current);
                }
            }
            return allNodes;
        }
        
        private static string ToUnderscoredWithLowerCasedFirstLetter(string localId)
        {
            // The inverse of the local-id rule in ParseInfoMap: the Id "PlayButton" becomes the
            // key "_playButton".
            return "_" + localId[0].ToString().ToLowerInvariant() + localId.Substring(1, localId.Length - 1);
        }
    }
}
