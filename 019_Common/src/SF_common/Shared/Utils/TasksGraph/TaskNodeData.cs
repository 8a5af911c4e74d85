/*
 * Mutable description of one graph node, shared by all builder stages. It holds the owning graph
 * builder, a name, an identity, and two parent lists: one for parents whose values are passed on
 * and one for ordering-only parents.
 */
using System.Collections.Generic;

namespace SYDENOR.Common.Utils.TasksGraph
{    
    public class TaskNodeData
    {
        public TaskNodeData(TasksGraphBuilder graphBuilder, string name)
        {
            GraphBuilder = graphBuilder;
            Name = name;
        }

        public TasksGraphBuilder GraphBuilder { get; private set; }

        public string Identity { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Stays null until the first value parent is added, as SimpleParents does for
        /// ordering-only ones, so readers must handle null and not just empty.
        /// </summary>
        public List<DependencyIdentity> ResultParents { get; private set; }

        public List<string> SimpleParents { get; private set; }

        public void AddResultParent(System.Type parentType)
        {
            AddResultParent(parentType.FullName);
        }

        /// <summary>
        /// Pre-sizes the list to types.Length only while it is still null; each type is keyed by
        /// its full name, as in the single-type overload.
        /// </summary>
        public void AddResultParents(System.Type[] types)
        {
            if (ResultParents == null)
                ResultParents = new List<DependencyIdentity>(types.Length);

            foreach (System.Type type in types)
            {
                ResultParents.Add(new DependencyIdentity(type.FullName));
            }
        }

        public void AddResultParent(string id)
        {
            AddResultParent(new DependencyIdentity(id));
        }

        public void AddResultParent(DependencyIdentity dependencyIdentity)
        {
            if (ResultParents == null)
                ResultParents = new List<DependencyIdentity>();

            ResultParents.Add(dependencyIdentity);
        }

        public void AddSimpleParent(string id)
        {
            if (SimpleParents == null)
                SimpleParents = new List<string>();

            SimpleParents.Add(id);
        }
    }
}
