/*
 * Builds the arena's layered drawing surface: a snapshot back node wraps one root container, and
 * GetCanvas lazily adds one child container per canvas type under that root. The constructor must
 * run before GetCanvas, which reads the root's Game, and Dispose takes the whole tree apart.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Contracts.Arena;

namespace BRITEVEX.Arena.Arena.Arena.Facelift
{
    using Game = Evtero.Game;
    public class ArenaCanvasProvider : ICanvasProvider, IDisposable
    {
        public delegate ArenaCanvasProvider Factory(Game game);

        private readonly ContainerNode _rootArenaView;
        private readonly SnapshotBackNode _snapshotBack;
        /// <summary>
        /// Cache keyed by canvas type; each entry is also a child of the root container, so one
        /// type maps to one node until Dispose clears the map.
        /// </summary>
        private readonly Dictionary<CanvasType, ContainerNode> _nodes = new Dictionary<CanvasType, ContainerNode>();

        public ArenaCanvasProvider(Game game)
        {
            _snapshotBack = new SnapshotBackNode(game); // !!!DRAW ORDER Value doesn't matter for root controls
            _snapshotBack.Id = $"{nameof(ArenaController)}.{nameof(_snapshotBack)}";
            _rootArenaView = new ContainerNode(game); // !!!DRAW ORDER Value doesn't matter for root controls
            _rootArenaView.Id = $"{nameof(ArenaController)}.{nameof(_rootArenaView)}";
            // The root is hung as a view under the snapshot back node, so everything later added
            // to the root is reached through that node; Dispose undoes this link first.
            _snapshotBack.AddView(_rootArenaView);
        }

        public ContainerNode ArenaRoot => _rootArenaView;

        public SnapshotBackNode SnapshotBack => _snapshotBack;

        public ContainerNode GetCanvas(CanvasType type)
        {
            if (_nodes.ContainsKey(type))
            {
                return _nodes[type];
            }

            // A new canvas shares the root's Game and takes the enum's numeric value as DrawOrder,
            // e.g. a type whose value is 3 gets DrawOrder 3.
            ContainerNode node = new ContainerNode(_rootArenaView.Game)
            {
                DrawOrder = (int)type
            };
            node.Id = $"{nameof(ArenaController)}.{type}";
            _rootArenaView.AddChild(node);
            _nodes.Add(type, node);
            return node;
        }

        public void Dispose()
        {
            _snapshotBack.RemoveView(_rootArenaView);
            _snapshotBack.Dispose();
            _rootArenaView.Dispose();
            // Cached canvases are disposed after the root, and then the map is emptied.
            foreach (ContainerNode containerNode in _nodes.Values)
            {
                containerNode.Dispose();
            }
            _nodes.Clear();
        }
    }
}
