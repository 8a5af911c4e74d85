/*
 * Runs several once-executes as one. It subscribes to each child when built, starts all of them
 * together, reports done once the wait rule is met, and disposes every child when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class GroupOnceExecute : BaseOnceExecute
    {
        private readonly List<IOnceExecute> _executes;
        private readonly GroupWaitType _waitType;

        public GroupOnceExecute(IEnumerable<IOnceExecute> executes, bool isInitial, GroupWaitType waitType)
            : base(isInitial)
        {
            _executes = executes.ToList();
            _waitType = waitType;
            foreach (var execute in _executes)
            {
                execute.Done += OnExecuteDone;
            }
        }

        protected override void StartCore()
        {
            // With no children, no Done would ever arrive, so the group finishes at once.
            if (_executes.Count == 0)
            {
                OnDone();
                return;
            }

            foreach (var execute in _executes.ToList())
            {
                execute.Start();
            }
        }

        private void OnExecuteDone(object sender, EventArgs e)
        {
            // Any finishes on the first child's Done. All checks each child, so with two of three
            // done it keeps waiting until the third finishes.
            if (_waitType == GroupWaitType.Any || _executes.All(x => x.IsDone))
            {
                OnDone();
            }
        }

        public override void Dispose()
        {
            foreach (var execute in _executes)
            {
                execute.Done -= OnExecuteDone;
                execute.Dispose();
            }
            base.Dispose();
        }
    }
}
