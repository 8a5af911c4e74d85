/*
 * Fluent, typed builders that describe one node of a task graph: each struct wraps a shared
 * TaskNodeData. Each DependsOn call records a parent in it; for parents that produce a value, it
 * returns the builder with one more type parameter. The chain ends with a Result call. Result
 * wraps the user delegate so it takes an object array, casts each element back to its declared
 * type by position, and adds the node to the owning TasksGraphBuilder. The structs only copy a
 * reference to the class TaskNodeData, so every copy returned by Identity or DependsOn edits the
 * same node description.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.TasksGraph
{
    /// <summary>
    /// Builder for a node whose first value dependency is TDependence1; its Result lambdas expect
    /// that value at objects[0].
    /// </summary>
    public struct TaskNodeBuilder<TDependence1>
    {
        /// <summary>
        /// This holds a reference to a class instance, so readonly only fixes the reference;
        /// Identity and DependsOn still change the shared data.
        /// </summary>
        readonly TaskNodeData _nodeData;

        public TaskNodeBuilder(TaskNodeData nodeData)
        {
            _nodeData = nodeData;
        }

        /// <summary>
        /// If Identity is never called, the generic Result overloads fall back to the result type's
        /// full name, while the non-generic ones leave it null.
        /// </summary>
        public TaskNodeBuilder<TDependence1> Identity(string identity)
        {
            _nodeData.Identity = identity;
            return this;
        }

        /// <summary>
        /// Adds a value parent and moves to the two-parameter builder. With no id, the parent is
        /// keyed by TDependence2's full name, the same string a Result&lt;TDependence2&gt; node
        /// takes as its default identity. Its value is expected at objects[1], so call order sets
        /// argument order.
        /// </summary>
        public TaskNodeBuilder<TDependence1, TDependence2> DependsOn<TDependence2>(string identity = null)
        {
            _nodeData.AddResultParent(identity ?? typeof (TDependence2).FullName);
            return new TaskNodeBuilder<TDependence1, TDependence2>(_nodeData);
        }

        /// <summary>
        /// A call with no type argument records an ordering-only parent: no value reaches the
        /// result delegate, so the type parameters stay the same. Writing DependsOn&lt;T&gt;(id)
        /// picks the generic overload instead.
        /// </summary>
        public TaskNodeBuilder<TDependence1> DependsOn(string identity)
        {
            _nodeData.AddSimpleParent(identity);
            return this;
        }

        public TaskNodeBuilder<TDependence1, TDependence2> DependsOn<TDependence2>(Func<Task<TDependence2>, Task<TDependence2>> resultHandling)
        {
            // Adapts the typed handler to the untyped Func<Task, Task<object>> that
            // DependencyIdentity stores. The cast throws InvalidCastException if the task passed
            // in is not a Task<TDependence2>, and awaiting boxes the result to object.
            Func<Task, Task<object>> helper = async t => await resultHandling((Task<TDependence2>)t);

            // This overload takes no id, so the parent is keyed by TDependence2's full name.
            _nodeData.AddResultParent(new DependencyIdentity(typeof (TDependence2).FullName, helper));
            return new TaskNodeBuilder<TDependence1, TDependence2>(_nodeData);
        }
        
        /// <summary>
        /// Terminal call for an asynchronous value. The identity defaults at this moment to
        /// TResult's full name; for example, a delegate returning Task&lt;string&gt; gives the node
        /// the identity "System.String" unless Identity was set first.
        /// </summary>
        public void Result<TResult>(Func<TDependence1, Task<TResult>> resultTask)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            // The cast runs only when the node executes; a value of the wrong type at objects[0]
            // then fails with InvalidCastException inside the node's delegate.
            AddResult(new TaskNode<TResult>(
                objects => resultTask((TDependence1)objects[0]),
                _nodeData));
        }

        /// <summary>
        /// Synchronous variant: the delegate returns the value directly instead of a task, with the
        /// same identity default.
        /// </summary>
        public void Result<TResult>(Func<TDependence1, TResult> result)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => result((TDependence1)objects[0]),
                _nodeData));
        }

        /// <summary>
        /// Node with no result value: built as a plain TaskNode, and unlike the generic overloads
        /// it leaves Identity null unless it was set explicitly.
        /// </summary>
        public void Result(Func<TDependence1, Task> task)
        {
            AddResult(new TaskNode(
                objects => task((TDependence1)objects[0]),
                _nodeData));
        }

        /// <summary>
        /// Synchronous form of the value-less result, with the same identity rule.
        /// </summary>
        public void Result(Action<TDependence1> action)
        {
            AddResult(new TaskNode(
                objects => action((TDependence1)objects[0]),
                _nodeData));
        }
        
        /// <summary>
        /// Registers the finished node with the graph builder held in the shared data. Every Result
        /// overload ends here and returns void, so nothing can be chained afterwards; calling
        /// Result twice registers two nodes sharing one TaskNodeData.
        /// </summary>
        void AddResult(TaskNode node)
        {
            _nodeData.GraphBuilder.Add(node);
        }
    }

    /// <summary>
    /// Two-dependency stage. objects[0] and objects[1] map to TDependence1 and TDependence2 in the
    /// order their parents were added.
    /// </summary>
    public struct TaskNodeBuilder<TDependence1, TDependence2>
    {
        readonly TaskNodeData _nodeData;

        public TaskNodeBuilder(TaskNodeData nodeData)
        {
            _nodeData = nodeData;
        }

        public TaskNodeBuilder<TDependence1, TDependence2> Identity(string identity)
        {
            _nodeData.Identity = identity;
            return this;
        }

        /// <summary>
        /// Adds the third value parent, read later from objects[2].
        /// </summary>
        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3> DependsOn<TDependence3>(string identity = null)
        {
            _nodeData.AddResultParent(identity ?? typeof(TDependence3).FullName);
            return new TaskNodeBuilder<TDependence1, TDependence2, TDependence3>(_nodeData);
        }

        public TaskNodeBuilder<TDependence1, TDependence2> DependsOn(string identity)
        {
            _nodeData.AddSimpleParent(identity);
            return this;
        }

        /// <summary>
        /// Handler-based third parent, keyed by TDependence3's full name with no way to pass an id.
        /// </summary>
        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3> DependsOn<TDependence3>(Func<Task<TDependence3>, Task<TDependence3>> resultHandling)
        {
            Func<Task, Task<object>> helper = async t => await resultHandling((Task<TDependence3>)t);

            _nodeData.AddResultParent(new DependencyIdentity(typeof(TDependence3).FullName, helper));
            return new TaskNodeBuilder<TDependence1, TDependence2, TDependence3>(_nodeData);
        }

        public void Result<TResult>(Func<TDependence1, TDependence2, Task<TResult>> resultTask)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => resultTask((TDependence1)objects[0], (TDependence2)objects[1]),
                _nodeData));
        }

        public void Result<TResult>(Func<TDependence1, TDependence2, TResult> result)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => result((TDependence1)objects[0], (TDependence2)objects[1]),
                _nodeData));
        }

        public void Result(Func<TDependence1, TDependence2, Task> task)
        {
            AddResult(new TaskNode(
                objects => task((TDependence1)objects[0], (TDependence2)objects[1]),
                _nodeData));
        }

        public void Result(Action<TDependence1, TDependence2> action)
        {
            AddResult(new TaskNode(
                objects => action((TDependence1)objects[0], (TDependence2)objects[1]),
                _nodeData));
        }

        void AddResult(TaskNode node)
        {
            _nodeData.GraphBuilder.Add(node);
        }
    }

    /// <summary>
    /// Three-dependency stage; objects[2] feeds TDependence3.
    /// </summary>
    public struct TaskNodeBuilder<TDependence1, TDependence2, TDependence3>
    {
        readonly TaskNodeData _nodeData;

        public TaskNodeBuilder(TaskNodeData nodeData)
        {
            _nodeData = nodeData;
        }

        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3> Identity(string identity)
        {
            _nodeData.Identity = identity;
            return this;
        }

        /// <summary>
        /// Last DependsOn in the chain: the four-parameter builder it returns offers none.
        /// </summary>
        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4> DependsOn<TDependence4>(string identity = null)
        {
            _nodeData.AddResultParent(identity ?? typeof(TDependence4).FullName);
            return new TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4>(_nodeData);
        }

        /// <summary>
        /// Ordering-only parents can still be added here without growing the parameter list.
        /// </summary>
        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3> DependsOn(string identity)
        {
            _nodeData.AddSimpleParent(identity);
            return this;
        }

        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4> DependsOn<TDependence4>(Func<Task<TDependence4>, Task<TDependence4>> resultHandling)
        {
            Func<Task, Task<object>> helper = async t => await resultHandling((Task<TDependence4>)t);

            _nodeData.AddResultParent(new DependencyIdentity(typeof(TDependence4).FullName, helper));
            return new TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4>(_nodeData);
        }

        public void Result<TResult>(Func<TDependence1, TDependence2, TDependence3, Task<TResult>> resultTask)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => resultTask((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2]),
                _nodeData));
        }

        public void Result<TResult>(Func<TDependence1, TDependence2, TDependence3, TResult> result)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => result((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2]),
                _nodeData));
        }

        public void Result(Func<TDependence1, TDependence2, TDependence3, Task> task)
        {
            AddResult(new TaskNode(
                objects => task((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2]),
                _nodeData));
        }

        public void Result(Action<TDependence1, TDependence2, TDependence3> action)
        {
            AddResult(new TaskNode(
                objects => action((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2]),
                _nodeData));
        }

        void AddResult(TaskNode node)
        {
            _nodeData.GraphBuilder.Add(node);
        }
    }

    /// <summary>
    /// Four-dependency stage with no DependsOn of any kind, so every parent, value or
    /// ordering-only, must be declared before reaching it.
    /// </summary>
    public struct TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4>
    {
        readonly TaskNodeData _nodeData;

        public TaskNodeBuilder(TaskNodeData nodeData)
        {
            _nodeData = nodeData;
        }

        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4> Identity(string identity)
        {
            _nodeData.Identity = identity;
            return this;
        }

         /// <summary>
         /// The objects array must hold at least four elements, indexes 0 to 3, or the lambda
         /// throws IndexOutOfRangeException when the node runs.
         /// </summary>
         public void Result<TResult>(Func<TDependence1, TDependence2, TDependence3, TDependence4, Task<TResult>> resultTask)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => resultTask((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2], (TDependence4)objects[3]),
                _nodeData));
        }

        public void Result<TResult>(Func<TDependence1, TDependence2, TDependence3, TDependence4, TResult> result)
        {
            if (_nodeData.Identity == null)
                _nodeData.Identity = typeof(TResult).FullName;

            AddResult(new TaskNode<TResult>(
                objects => result((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2], (TDependence4)objects[3]),
                _nodeData));
        }

        public void Result(Func<TDependence1, TDependence2, TDependence3, TDependence4, Task> task)
        {
            AddResult(new TaskNode(
                objects => task((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2], (TDependence4)objects[3]),
                _nodeData));
        }

        public void Result(Action<TDependence1, TDependence2, TDependence3, TDependence4> action)
        {
            AddResult(new TaskNode(
                objects => action((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2], (TDependence4)objects[3]),
                _nodeData));
        }

        void AddResult(TaskNode node)
        {
            _nodeData.GraphBuilder.Add(node);
        }
    }

    /// <summary>
    /// Six-dependency builder that only accepts an Action, so its nodes produce no value and keep
    /// whatever identity was set. No DependsOn method in this file returns this type.
    /// </summary>
    public struct TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6>
    {
        readonly TaskNodeData _nodeData;

        public TaskNodeBuilder(TaskNodeData nodeData)
        {
            _nodeData = nodeData;
        }

        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6> Identity(string identity)
        {
            _nodeData.Identity = identity;
            return this;
        }
        
        /// <summary>
        /// Six positional casts, objects[0] through objects[5], each checked only at run time.
        /// </summary>
        public void Result(Action<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6> action)
        {
            AddResult(new TaskNode(
                objects => action((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2], (TDependence4)objects[3], (TDependence5)objects[4], (TDependence6)objects[5]),
                _nodeData));
        }

        void AddResult(TaskNode node)
        {
            _nodeData.GraphBuilder.Add(node);
        }
    }

    /// <summary>
    /// Seven-dependency variant of the same shape: Identity plus a single Action-based Result.
    /// </summary>
    public struct TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6, TDependence7>
    {
        readonly TaskNodeData _nodeData;

        public TaskNodeBuilder(TaskNodeData nodeData)
        {
            _nodeData = nodeData;
        }

        public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6, TDependence7> Identity(string identity)
        {
            _nodeData.Identity = identity;
            return this;
        }

        public void Result(Action<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6, TDependence7> action)
        {
            AddResult(new TaskNode(
                objects => action((TDependence1)objects[0], (TDependence2)objects[1], (TDependence3)objects[2], (TDependence4)objects[3], (TDependence5)objects[4], (TDependence6)objects[5], (TDependence7)objects[6]),
                _nodeData));
        }

        /// <summary>
        /// The node is added with whatever Identity holds at this moment, possibly null.
        /// </summary>
        void AddResult(TaskNode node)
        {
            _nodeData.GraphBuilder.Add(node);
        }
    }
}
