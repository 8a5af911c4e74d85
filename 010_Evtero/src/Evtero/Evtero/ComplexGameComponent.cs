using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Graphics;

namespace Evtero
{
	public class ComplexGameComponent : DrawableGameComponent
	{
		protected GameComponentCollection<GameComponent> components;

		public ComplexGameComponent()
		{
		}

		public ComplexGameComponent(Game game) : base(game)
		{
			components = new GameComponentCollection<GameComponent>();
			components.ComponentAdded += OnComponentAdded;
			components.ComponentRemoved += OnComponentRemoved;
		}
		
		#region Public Methods

		/// <summary>
		/// Search a component by ID
		/// </summary>
		/// <returns>The component.</returns>
		/// <param name="id">Component id.</param>
		public GameComponent this[FastString id]
		{
			get { return FindById(id); }
		}

		/// <summary>
		/// Search a component by ID using breadth first search.
		/// </summary>
		/// <returns>The component, null if not found.</returns>
		/// <param name="id">Identifier.</param>
		public GameComponent BFSearch(FastString id)
		{
			GameComponent component = null;
			Queue<GameComponent> queue = new Queue<GameComponent>();
			queue.Enqueue(this);

			while (queue.Count > 0)
			{
				GameComponent comp = queue.Dequeue();
				if (comp.Id == id)
				{
					component = comp;
					break;
				}
				
				ComplexGameComponent complex = comp as ComplexGameComponent;
				if (complex != null)
				{
					IReadOnlyList<GameComponent> comps = complex.components.All;
					for (int i = 0, count = comps.Count; i < count; i++) 
					{
						queue.Enqueue(comps[i]);	
					}
				}
			}

			return component;
		}

		/// <summary>
		/// Search a component by ID using breadth first search.
		/// </summary>
		/// <returns>The component, null if not found.</returns>
		/// <param name="id">Identifier.</param>
		public T BFSearch<T>(FastString id) where T : class
		{
			return BFSearch(id) as T;
		}

		/// <summary>
		/// Search a component by type and ID
		/// </summary>
		/// <returns>The object, null if not found.</returns>
		public T FindById<T>(FastString id) where T : class
		{
			if (Id == id && this is T)
				return this as T;

			T value = default(T);

			IReadOnlyList<GameComponent> comps = Components.All;
			for (int i = 0, count = comps.Count; i < count; i++)
			{
				GameComponent comp = comps[i];
				ComplexGameComponent complex = comp as ComplexGameComponent;

				if (complex != null)
				{
					value = complex.FindById<T>(id);
				}
				else if (comp.Id == id && comp is T)
				{
					value = comp as T;
				}

				if (value != null)
					break;
			}

			return value;
		}

		/// <summary>
		/// Search a component by ID
		/// </summary>
		/// <returns>The object, null if not found.</returns>
		public GameComponent FindById(FastString id)
		{
			return FindById<GameComponent>(id);
		}

		/// <summary>
		/// Search multiple components by type and ID
		/// </summary>
		/// <returns>List of objects found.</returns>
		public List<T> FindAllById<T>(FastString id) where T : class
		{
			List<T> collection = new List<T>();
			FindAllById(id, collection);
			return collection;
		}

		/// <summary>
		/// Search multiple components by type and ID
		/// </summary>
		public void FindAllById<T>(FastString id, ICollection<T> collection) where T : class
		{
			if (Id == id && this is T)
				collection.Add(this as T);

			IReadOnlyList<GameComponent> comps = Components.All;
			for (int i = 0, count = comps.Count; i < count; i++)
			{
				GameComponent comp = comps[i];
				ComplexGameComponent complex = comp as ComplexGameComponent;

				if (complex != null)
				{
					complex.FindAllById(id, collection);
				}
				else if (comp.Id == id && comp is T)
				{
					collection.Add(comp as T);
				}
			}
		}

		/// <summary>
		/// Collect all actions with specified ID and merge them as one parallel action.
		/// </summary>
		/// <returns>The parallel action.</returns>
		/// <param name="id">Identifier.</param>
		public ParallelAction CollectParallelAction(FastString id)
		{
			return new ParallelAction(CollectActions(id));
		}

		/// <summary>
		/// Collects all actions with specified ID.
		/// </summary>
		/// <returns>The actions.</returns>
		/// <param name="id">Identifier.</param>
		public IList<AbstractIntervalAction> CollectActions(FastString id)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			CollectActions(id, actions);
			return actions;
		}

		/// <summary>
		/// Collects all actions with specified ID.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void CollectActions(FastString id, IList<AbstractIntervalAction> list)
		{
			AbstractIntervalAction action;
			Actions.TryGetValue(id, out action);
			if (action != null)
				list.Add(action);

			IReadOnlyList<GameComponent> comps = Components.All;
			for (int i = 0, count = comps.Count; i < count; i++)
			{
				GameComponent comp = comps[i];
				ComplexGameComponent complex = comp as ComplexGameComponent;

				if (complex != null)
				{
					complex.CollectActions(id, list);
				}
				else
				{
					comp.Actions.TryGetValue(id, out action);
					if (action != null)
						list.Add(action);
				}
			}
		}

		/// <summary>
		/// Search container for objects of specified type T
		/// </summary>
		/// <returns>List of objects found.</returns>
		public List<T> FindByType<T>() where T : class
		{
			List<T> collection = new List<T>();
			FindByType(collection);
			return collection;
		}

		/// <summary>
		/// Search container for objects of specified type T
		/// </summary>
		public void FindByType<T>(ICollection<T> collection) where T : class
		{
			if (this is T)
				collection.Add(this as T);

			IReadOnlyList<GameComponent> comps = Components.All;
			for (int i = 0, count = comps.Count; i < count; i++)
			{
				ComplexGameComponent complex = comps[i] as ComplexGameComponent;

				if (complex != null)
				{
					complex.FindByType(collection);
				}
				else if (comps[i] is T)
				{
					collection.Add(comps[i] as T);
				}
			}
		}
		#endregion

		#region Public Properties
		public ComplexGameComponent Parent
		{
			get;
			protected set;
		}

		public IReadOnlyGameComponentCollection<GameComponent> Components
		{
			get { return components; }
		}
		#endregion

		#region Protected Methods
		protected virtual void OnComponentAdded(GameComponent component)
		{
			ComplexGameComponent complex = component as ComplexGameComponent;
			if (complex != null)
			{
				complex.Parent = this;
			}
			
			if (IsInitialized)
				component.Initialize();
		}

		protected virtual void OnComponentRemoved(GameComponent component, ComponentRemoveMode mode)
		{
			if (component is ComplexGameComponent)
			{
				((ComplexGameComponent)component).Parent = null;
			}
			
			if (IsInitialized && mode == ComponentRemoveMode.Deinitialize)
			{
				component.Deinitialize();
			}

			if (mode == ComponentRemoveMode.Dispose)
			{
				component.Dispose();
			}
		}
		#endregion

		#region IDrawable and IUpdateable
		public override void Initialize()
		{
			if (IsInitialized)
				return;

			base.Initialize();

			IReadOnlyList<GameComponent> comps = components.All;

			for (int i = 0, count = comps.Count; i < count; i++)
			{
				comps[i].Initialize();
			}
		}

		public override void Deinitialize()
		{
			if (!IsInitialized)
				return;
			
			base.Deinitialize();

			IReadOnlyList<GameComponent> comps = Components.All;
			for (int i = 0, count = comps.Count; i < count; i++)
			{
				comps[i].Deinitialize();
			}
		}

		public override void LoadGfxContent()
		{
			base.LoadGfxContent();

			IReadOnlyList<GameComponent> comps = Components.All;

			for (int i = 0, count = comps.Count; i < count; i++)
			{
				IDrawable drawable = comps [i] as IDrawable;
				if (drawable != null)
					drawable.LoadGfxContent();
			}
		}
		
		public override void UnloadGfxContent()
		{
			base.UnloadGfxContent();
			
			IReadOnlyList<GameComponent> comps = Components.All;
			
			for (int i = 0, count = comps.Count; i < count; i++)
			{
				IDrawable drawable = comps [i] as IDrawable;
				if (drawable != null)
					drawable.UnloadGfxContent();
			}
		}
		
		public override void Update(GameTime time)
		{
			IUpdateable[] items = components.Updateable;
			for (int i = 0, count = items.Length; i < count; i++) 
			{
				items [i].Update(time);
			}
		}

		public override void Draw(GameTime time, SpriteBatchManager manager)
		{
			IDrawable[] items = components.Drawable;
			for (int i = 0, count = items.Length; i < count; i++) 
			{
				items[i].Draw(time, manager);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// dispose each child
				IReadOnlyList<GameComponent> comps = components.All;
				for (int i = 0, count = comps.Count; i < count; i++)
				{
					comps[i].Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		#endregion

	}
}
