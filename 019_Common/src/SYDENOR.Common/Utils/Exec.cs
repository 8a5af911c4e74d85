/*
 * Composes async operations with wrapper steps, each of which takes the next delegate and returns
 * a task around it, such as a retry or an exception fallback. ExecStrategy holds a reusable list
 * of steps that can be applied to many operations. ExecBuilder instead wraps a single operation
 * step by step through With and starts it with Build.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
    public class Exec
    {
        public static ExecBuilder<T> AsyncBlock<T>(Func<Task<T>> action)
        {
            return new ExecBuilder<T>(action);
        }

        public static ExecBuilder AsyncBlock(Func<Task> action)
        {
            return new ExecBuilder(action);
        }


        /// <summary>
        /// Steps are applied in array order, so the last step becomes the outermost wrapper.
        /// </summary>
        public static ExecStrategy<T> CreateStrategy<T>(params Func<Func<Task<T>>, Task<T>>[] funcs)
        {
            return new ExecStrategy<T>(funcs);
        }

        public static ExecStrategy CreateStrategy(params Func<Func<Task>, Task>[] funcs)
        {
            return new ExecStrategy(funcs);
        }
    }

    public class ExecStrategy<T>
    {
        private readonly Func<Func<Task<T>>, Task<T>>[] _funcs;

        public ExecStrategy(Func<Func<Task<T>>, Task<T>>[] funcs)
        {
            _funcs = funcs;
        }

        /// <summary>
        /// With steps [a, b], the loop builds () =&gt; b(() =&gt; a(funcOfTask)), so b runs first
        /// and decides when a runs. An empty array calls funcOfTask directly.
        /// </summary>
        public Task<T> Run(Func<Task<T>> funcOfTask)
        {
            var action = funcOfTask;
            foreach (var step in _funcs)
            {
                var stepCopy = step;
                // A per-iteration copy is needed: if the lambda captured action itself, it would
                // see the reassigned value and call itself without end.
                Func<Task<T>> tempCopy = action;
                action = () => stepCopy(tempCopy);
            }
            return action();
        }
    }

    public class ExecStrategy
    {
        private readonly Func<Func<Task>, Task>[] _funcs;

        public ExecStrategy(Func<Func<Task>, Task>[] funcs)
        {
            _funcs = funcs;
        }

        public Task Run(Func<Task> funcOfTask)
        {
            var action = funcOfTask;
            foreach (var step in _funcs)
            {
                var stepCopy = step;
                Func<Task> tempCopy = action;
                action = () => stepCopy(tempCopy);
            }
            return action();
        }
    }
    public class ExecBuilder<T>
    {
        private Func<Task<T>> _action;

        public ExecBuilder(Func<Task<T>> action)
        {
            _action = action;
        }

        public ExecBuilder<T> With(Func<Func<Task<T>>, Task<T>> recovery)
        {
            // The current chain is captured before reassignment; otherwise the new lambda would
            // read _action and invoke itself.
            var givenAction = _action;
            _action = () => recovery(givenAction);
            return this;
        }

        /// <summary>
        /// The cast succeeds only when the delegate can be used as a step over
        /// Func&lt;Task&lt;T&gt;&gt;; any other delegate throws ArgumentException.
        /// </summary>
        public ExecBuilder<T> With<TAction, TResult>(Func<TAction, TResult> recovery)
        {
            var step = recovery as Func<Func<Task<T>>, Task<T>>;
            if (step == null)
            {
                throw new ArgumentException("The step must take a Func<Task<" + typeof(T).Name + ">> and return its task", "recovery");
            }
            return With(step);
        }

        /// <summary>
        /// Each call runs the whole chain again, so calling Build twice executes the action twice.
        /// </summary>
        public Task<T> Build()
        {
            return _action();
        }
    }

    public class ExecBuilder
    {
        private Func<Task> _action;

        public ExecBuilder(Func<Task> action)
        {
            _action = action;
        }
        
        public ExecBuilder With(Func<Func<Task>, Task> recovery)
        {
            var givenAction = _action;
            _action = () => recovery(givenAction);
            return this;
        }

        public Task Build()
        {
            return _action();
        }
    }
}
