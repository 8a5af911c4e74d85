/*
 * Keeps a set of passes and runs the active ones in ascending PassOrder. The sorted array is
 * cached and rebuilt lazily by Passes only after Add, Remove, or a pass raising ActiveChanged or
 * OrderChanged marks it stale, so toggling or reordering a pass needs no call into the collection.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{
	internal class PassesComparer : IComparer<AbstractPass>
	{
		public int Compare(AbstractPass x, AbstractPass y)
		{
			return x.PassOrder - y.PassOrder;
		}
	}
	
	public class PassesCollection
	{
		private bool passesCollectionChanged;
		private AbstractPass[] sortedPasses;
		List<AbstractPass> passes;
		static readonly PassesComparer comparer = new PassesComparer();
		
		public PassesCollection()
		{
			this.passes = new List<AbstractPass>();
			// Starts stale so the first read of Passes builds the array, empty if nothing was
			// added.
			this.passesCollectionChanged = true;
		}
		
		public void Add(AbstractPass pass)
		{
			if(pass!=null)
			{
				// Adding the same pass twice subscribes and lists it twice.
				pass.ActiveChanged += this.OnPassChanged;
				pass.OrderChanged += this.OnPassChanged;
				this.passes.Add(pass);
				this.passesCollectionChanged=true;
			}
		}
		
		public void Remove(AbstractPass pass)
		{
			if(pass!=null)
			{
				pass.ActiveChanged -= this.OnPassChanged;
				pass.OrderChanged -= this.OnPassChanged;
				this.passes.Remove(pass);
				this.passesCollectionChanged=true;
			}
		}
		
		public AbstractPass[] Passes
		{
			get
			{
				if(this.passesCollectionChanged)
				{
					
					List<AbstractPass> sortedList = new List<AbstractPass>(this.passes.Count);
					for(int candidate=0; candidate<this.passes.Count; candidate++)
					{
						AbstractPass pass = this.passes[candidate];
						if(pass.Active)
						{
							sortedList.Add(pass);
						}
					}
					if(sortedList.Count>1)
					{
						// List.Sort is unstable, so passes with equal PassOrder may run in either
						// relative order.
						sortedList.Sort(PassesCollection.comparer);
					}
					this.sortedPasses = sortedList.ToArray();
					this.passesCollectionChanged = false;
				}
				return this.sortedPasses;
			}
		}
		
		public void Do(GameTime time)
		{
			// Iterates the cached array, so changes made during Do take effect on the next call.
			foreach(var pass in this.Passes)
			{
				pass.Do(time);
			}
		}
		
		protected void OnPassChanged()
		{
			this.passesCollectionChanged = true;
		}
	}
}
