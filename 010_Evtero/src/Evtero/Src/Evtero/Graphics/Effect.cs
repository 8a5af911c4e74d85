using System;

namespace Evtero.Graphics
{
	public abstract class Effect : IEquatable<Effect>
	{
		private readonly Type[] _interfacesTypes;

		protected readonly IGraphicsDevice Device;

		/// <summary>
		/// Основа рендеринга, которая использует этот новый эффект
		/// </summary>
		protected readonly RenderSupport RenderSupport;

		private IProgram _program;

		private ulong _defines;

		/// <summary>
		/// Активирует эффект и применяет присущие ему эффекты к объектам.
		/// </summary>
		public abstract void Begin();

		/// <summary>
		/// Деактивирует эффект.
		/// </summary>
		public abstract void End();

		public abstract bool Equals(Effect other);

		protected Effect(RenderSupport renderSupport, Type[] interfaces)
		{
			RenderSupport = renderSupport;
			Device = renderSupport.GraphicsDevice;
			_interfacesTypes = interfaces;
		}

		protected T GetProgram<T>(ulong defines) where T : class
		{
			if (_defines != defines || _program == null)
			{
				_defines = defines;
				_program = this.RenderSupport.ProgramManager.GetResource(new ProgramDescription
				{
					Defines = defines,
					Type = typeof(T)
				});
			}
			return _program as T;
		}

		/// <summary>
		/// Возвращает перечень всех реализованных данным эффектом интерфейсов.
		/// </summary>
		public Type[] GetImplementedInterfaces()
		{
			return _interfacesTypes;
		}
	}
}
