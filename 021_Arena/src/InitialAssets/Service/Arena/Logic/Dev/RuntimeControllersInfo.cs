/*
 * Builds a text dump of controller trees for debugging: first the tree that contains the given
 * controller, then the tree under the orchestrator's root module controller. Both trees are read
 * through reflection on the private fields _childControllers and _rootModuleController. The output
 * goes into one shared StringBuilder, is logged line by line, and is returned with both dumps
 * joined. Because the builder is shared, calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Evtero.Dev;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Arena.Dev
{
    public class RuntimeControllersInfo
    {
        private readonly ModulesOrchestrator _orchestrator;
        private readonly StringBuilder _stringBuilder = new StringBuilder();

        public RuntimeControllersInfo(ModulesOrchestrator orchestrator)
        {
            _orchestrator = orchestrator;
        }

        public string GetRuntimeHierarchyOfControllers(IControllerBase controller)
        {
            var rootController = GetRootController(controller);

            _stringBuilder.Clear();
            GetChildrenControllers(rootController,string.Empty);

            foreach (var line in _stringBuilder.ToString().Split('\r'))
            {
                Log.Info(line);
            }

            _stringBuilder.AppendLine();
            var scopeHierarchyOfControllers = _stringBuilder.ToString();

            _stringBuilder.Clear();
            // First throws if no field has that name, and the as cast yields null if the field's
            // value is not an IControllerBase.
            var orchestratorRoot = typeof(ModulesOrchestrator).GetRuntimeFields().First(f => f.Name == "_rootModuleController").GetValue(_orchestrator) as IControllerBase;
            GetChildrenControllers(orchestratorRoot, string.Empty);

            foreach (var line in _stringBuilder.ToString().Split('\r'))
            {
                Log.Info(line);
            }
            return scopeHierarchyOfControllers + _stringBuilder?.ToString();
        }

        private IControllerBase GetRootController(IControllerBase controller)
        {
            var currentController = controller;
            // Walks the Parent links up to the top, so any controller in a tree yields the same
            // dump.
            while (currentController.Parent != null)
            {
                currentController = currentController.Parent;
            }

            return currentController;
        }

        private void GetChildrenControllers(IControllerBase node, string space)
        {
            // Pre-order walk in which each level adds four dashes, so the root line starts with
            // ---- and its children's lines start with --------.
            var currentspace = space + "----";
            _stringBuilder.Append(currentspace);
            _stringBuilder.Append(node.GetType()?.ToString() + " *** HashCode = " + node.GetHashCode());

            if (node.ViewContext != null)
            {
                _stringBuilder.Append(" | ViewContext: " + node.ViewContext.GetHashCode());
            }

            _stringBuilder.AppendLine();

            // The private child list is read through ControllerBase, so each node must be a
            // ControllerBase instance or GetValue throws.
            var childControllers = typeof(ControllerBase).GetRuntimeFields().First(f => f.Name == "_childControllers").GetValue(node) as List<IControllerBase>;
            foreach (var child in childControllers)
            {
                GetChildrenControllers(child, currentspace);
            }
        }
    }
}
