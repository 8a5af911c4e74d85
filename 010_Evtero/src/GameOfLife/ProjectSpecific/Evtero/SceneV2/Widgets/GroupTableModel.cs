/*
 * Adds a list of DataGroup entries to a table model and raises GroupChanged after each change to
 * it.
 */
using System;
using System.Collections.Generic;
using Evtero.MVC;

namespace Evtero.SceneV2.Widgets
{
	public abstract class GroupTableModel : AbstractTableModel
	{
	    private List<DataGroup> groups;
	    public event Action GroupChanged;
	
		public GroupTableModel()
		{
	        this.groups = new List<DataGroup>();
		}
		
	    public IReadOnlyList<DataGroup> Groups { get { return this.groups; } }
	
	    public void AddGroup(DataGroup group)
	    {
	        this.groups.Add(group);
	        if(this.GroupChanged!=null) this.GroupChanged();
	    }
	
	    public void RemoveGroup(DataGroup group)
	    {
	        this.groups.Remove(group);
	        // Raised even when the group was not in the list, since the result of Remove is not
	        // checked.
	        if (this.GroupChanged != null) this.GroupChanged();
	    }

	    public void RemoveAllGroups()
	    {
	        this.groups.Clear();
	        // Raised even when there were no groups to clear.
	        if (this.GroupChanged != null) this.GroupChanged();
	    }
	}
}
