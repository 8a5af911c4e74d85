/*
 * Base for updatable game parts. It provides an enabled flag that raises EnabledChanged only on a
 * real change, a lazily created table of named interval actions, and guarded lifecycle steps.
 * Initialize and Deinitialize run their hooks once per transition. Dispose deinitializes through
 * Dispose(true), marks the component disposed and then raises Disposed; repeat calls do nothing.
 */
using System;
using System.Collections.Generic;
using Evtero;

namespace Evtero.Components
{
	public class GameComponent : ReflectComponent, IUpdateable, IDisposable, IGameComponent
	{
		private bool _enabled = true;
		private int _updateOrder;
		private Dictionary<FastString, AbstractIntervalAction> _actions;

		public GameComponent()
		{
		}

		public GameComponent(Game game)
		{
			Game = game;
		}

		public event Action<IUpdateable> EnabledChanged;

		public event Action<GameComponent> Disposed;

		public Game Game { get; protected set; }

		public FastString Id { get; set; }

		public virtual bool Visible { get; set; } = true;

		/// <summary>
		/// Hidden is the inverse of Visible, so an override of Visible also changes what Hidden
		/// reports.
		/// </summary>
		public virtual bool Hidden
		{
			get { return !Visible; }
			set { Visible = !value; }
		}

		public Dictionary<FastString, AbstractIntervalAction> Actions
		{
			// The table is created on first access. HaveActions reads the field directly, so
			// checking it never allocates.
			get { return _actions ?? (_actions = new Dictionary<FastString, AbstractIntervalAction>()); }
		}

		public bool HaveActions
		{
			get { return _actions != null && _actions.Count > 0; }
		}

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					if (EnabledChanged != null)
						EnabledChanged(this);
				}
			}
		}

		public bool Active
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		public int UpdateOrder
		{
			get { return _updateOrder; }
			set { _updateOrder = value; }
		}

		public bool IsInitialized { get; private set; }

		public bool IsDisposed { get; private set; }

		public virtual void Initialize()
		{
			if (IsInitialized)
				return;

			IsInitialized = true;
			OnInitialize();
		}

		protected virtual void OnInitialize()
		{
		}

		public virtual void Deinitialize()
		{
			if (!IsInitialized)
				return;

			IsInitialized = false;
			OnDeinitialize();
		}

		protected virtual void OnDeinitialize()
		{
		}

		public virtual void Update(GameTime time)
		{
		}

		public void Dispose()
		{
			if (IsDisposed)
				return;

			// Overrides run before IsDisposed is set, so they still see the component as not
			// disposed.
			Dispose(true);
			IsDisposed = true;
			GC.SuppressFinalize(this);
			if (Disposed != null)
				Disposed(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				Deinitialize();
		}
	}
}
