/*
 * Collects task nodes and turns them into a TasksGraph. Build first indexes the nodes that have an
 * identity, then has each node resolve its dependencies against that index and, if a start token
 * was set, attaches it. WithLogger reaches only nodes already added, so call it after the Add
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using XLog;

namespace SYDENOR.Common.Utils.TasksGraph
{
    /// <summary>
    /// Implementing IEnumerable lets callers use collection-initializer syntax, which calls Add for
    /// each element; the builder itself cannot be enumerated.
    /// </summary>
    public class TasksGraphBuilder : IEnumerable
    {
        private readonly List<TaskNode> _nodes;
        private CancellationToken? _cancellationToken;

        public TasksGraphBuilder()
        {
            _nodes = new List<TaskNode>();
        }

        public TaskNodeBuilder Node(string name)
        {
            return new TaskNodeBuilder(new TaskNodeData(this, name));
        }

        public TasksGraphBuilder Add(TaskNode node)
        {
            _nodes.Add(node);
            return this;
        }

        public TasksGraphBuilder WithStartCancellation(CancellationToken cancellationToken)
        {
            // The token is only stored here and attached in Build, so this call can come before or
            // after Add.
            _cancellationToken = cancellationToken;
            return this;
        }

        public TasksGraphBuilder WithLogger(Logger logger)
        {
            foreach (var node in _nodes)
            {
                node.AddLogger(logger);
            }
            return this;
        }

        public TasksGraph Build()
        {
            // Nodes with a null identity are left out of the index. ToDictionary throws if two
            // nodes share an identity, so identities must be unique.
            var identityNodes = _nodes.Where(n => n.NodeData.Identity != null).ToDictionary(n => n.NodeData.Identity, n => n);
            foreach (var node in _nodes)
            {
                node.BuildDependencies(identityNodes);
                if (_cancellationToken.HasValue)
                {
                    node.AddCancellationToken(_cancellationToken.Value);
                }
            }
            return new TasksGraph(_nodes);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Exists only to satisfy IEnumerable for initializer syntax; enumerating the builder
            // throws.
            throw new NotSupportedException("It's builder not collection.");
        }
    }
}
