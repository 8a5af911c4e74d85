/*
 * Keeps the order of left panel types read from dynamic config and maps between a type and its
 * index, where a higher index means a higher priority. SetHighestPriorityForPanel rebuilds the
 * working list from the defaults first, so only one panel is ever promoted at a time.
 */
using DynamicConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;
using Linq.Extras;

namespace BRITEVEX.LeftSideBar
{
	public class LeftPanelSettings
	{
		private List<LeftPanelType> _currentPriorities;
		private List<LeftPanelType> _defaultPriorities;

		private static readonly Logger Log= LogManager.Default.GetLogger("LeftPanelSettings");
		private readonly IDynamicConfig _dynamicConfig;

		public LeftPanelSettings(IDynamicConfig dynamicConfig)
		{
			_dynamicConfig = dynamicConfig;
			DefinePanelsPriorities();
		}

		public int GetPriorityByPanelType(LeftPanelType panelType)
		{
			var priority= _currentPriorities.IndexOf(panelType);
			if (priority == -1)
			{
				Log.Error($"The panel type {panelType} was not defined in priority config.");
				// A type missing from the config falls back to index 0, the lowest priority.
				return 0;
			}

			return priority;
		}

		public LeftPanelType GetPanelTypeByPriority(int priority)
		{
			if (priority < 0 || priority >= _currentPriorities.Count)
			{
				Log.Error("Required priority value is out of priority list range.");
				return LeftPanelType.Nothing;
			}

			return _currentPriorities[priority];
		}

		public LeftPanelType GetTopPiorityPanelWithFilter(Func<LeftPanelType,bool> filter)
		{
			// LastOrDefault returns the highest-priority match, or the enum's default value when
			// nothing matches.
			return _currentPriorities.LastOrDefault(filter);
		}

		private void DefinePanelsPriorities()
		{
			_defaultPriorities = new List<LeftPanelType>();

			var settings = _dynamicConfig.GetArrayOf<string>("slot_left_sidebar:featuresLeftPanel_priority");
			foreach (var priorityString in settings)
			{
				// The TryParse result is ignored; a failed parse leaves the enum's default value,
				// which the check below rejects only if it equals Nothing.
				Enum.TryParse(priorityString, out LeftPanelType type);
				if (type != LeftPanelType.Nothing)
				{
					// Inserting at 0 reverses the config order: the entries A, B, C become C, B,
					// A, so A gets index 2.
					_defaultPriorities.Insert(0, type);
				}
				else
				{
					Log.Error($"There isn't LeftPanelType enum option {priorityString}.");
				}
			}
			ResetCurrentPriorities();
		}

		public void ResetCurrentPriorities()
		{
			_currentPriorities = new List<LeftPanelType>(_defaultPriorities);
		}

		public void SetHighestPriorityForPanel(LeftPanelType panelType)
		{
			ResetCurrentPriorities();
			_currentPriorities.Remove(panelType);
			_currentPriorities.Add(panelType);
		}
	}
}
