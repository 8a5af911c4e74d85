/*
 * Compiles GLSL source into a GL shader object at construction, with VertexShader and
 * FragmentShader choosing the stage. A failed compile reads the info log, deletes the shader and
 * throws with the subclass name. Dispose deletes the object once and sets Id to zero, so later
 * calls do nothing.
 */
using System;
using System.Text;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
	internal abstract class Shader : IDisposable
	{
		internal int Id;

		protected Shader(All type, string source)
		{
			Id = GL.CreateShader(type);
			GL.ShaderSource(Id, source);
			GL.CompileShader(Id);

			int compiled;
			GL.GetShader(Id, All.CompileStatus, out compiled);
			if (compiled == 0)
			{
				int length;
				GL.GetShader(Id, All.InfoLogLength, out length);
				var log = new StringBuilder(Math.Max(length, 1));
				GL.GetShaderInfoLog(Id, Math.Max(length, 1), out length, log);
				GL.DeleteShader(Id);
				throw new Exception(GetType().Name + " compilation failed: " + log);
			}
		}

		public void Dispose()
		{
			if (Id != 0)
			{
				GL.DeleteShader(Id);
				Id = 0;
			}
		}
	}

	internal sealed class VertexShader : Shader
	{
		public VertexShader(string source) : base(All.VertexShader, source)
		{
		}
	}

	internal sealed class FragmentShader : Shader
	{
		public FragmentShader(string source) : base(All.FragmentShader, source)
		{
		}
	}
}
