using System;
using System.Collections.Generic;

namespace Evtero
{
	/// <summary>
	/// The actions to run at the start of the next frame's update, on the game thread (in the order added). An action
	/// added while the pass runs waits for the frame after.
	/// </summary>
	public class NextFrameActionPass
	{
		private readonly List<Action> _actions = new List<Action>();

		public void Add(Action action)
		{
			lock (_actions)
				_actions.Add(action);
		}

		public void Do()
		{
			Action[] actions;
			lock (_actions)
			{
				actions = _actions.ToArray();
				_actions.Clear();
			}
			for (int i = 0; i < actions.Length; i++)
				actions[i]();
		}

		/// <summary>
		/// await pass.To() continues the awaiting method in the next frame.
		/// </summary>
		public SwitchContext.Awaitable To()
		{
			return SwitchContext.To(this);
		}

		public SwitchContext.Awaitable ToContext()
		{
			return SwitchContext.To(this);
		}
	}
}
