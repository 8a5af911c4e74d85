// Stand-in for OpenTK.Graphics.ES20.GL (OpenTK-1.0): the OpenGL ES 2.0 calls of Evtero's renderer. It hands
// out object names, keeps what is bound (buffers, textures per unit, framebuffer, program), which programs
// linked and how many triangles were drawn, and draws no pixels.
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenTK.Graphics.ES20
{
    public static class GL
    {
        private static readonly object Sync = new object();
        private static int _lastName;
        private static readonly Dictionary<All, int> Bindings = new Dictionary<All, int>();
        private static readonly HashSet<int> Programs = new HashSet<int>();
        private static readonly Dictionary<int, List<int>> AttachedShaders = new Dictionary<int, List<int>>();
        private static readonly HashSet<int> LinkedPrograms = new HashSet<int>();
        private static All _activeTexture = All.Texture0;

        private static int _currentProgram;

        private static int NextName()
        {
            lock (Sync)
                return ++_lastName;
        }

        /// <summary>
        /// Each call hands out one name, whatever n is, from a single counter shared with textures,
        /// framebuffers, shaders, programs and uniform locations, whereas GL keeps separate names
        /// for each kind of object.
        /// </summary>
        public static void GenBuffers(int n, out int buffer) { buffer = NextName(); }
        public static void GenTextures(int n, out int texture) { texture = NextName(); }
        public static void GenFramebuffers(int n, out int framebuffer) { framebuffer = NextName(); }

        /// <summary>
        /// The caller's variable is set to 0 here, but glDeleteBuffers leaves the variable it was
        /// given unchanged.
        /// </summary>
        public static void DeleteBuffers(int n, ref int buffer) { Unbind(buffer); buffer = 0; }
        public static void DeleteTextures(int n, ref int texture) { Unbind(texture); texture = 0; }
        public static void DeleteFramebuffers(int n, ref int framebuffer) { Unbind(framebuffer); framebuffer = 0; }

        private static void Unbind(int name)
        {
            lock (Sync)
            {
                foreach (All target in new List<All>(Bindings.Keys))
                    if (Bindings[target] == name)
                        Bindings[target] = 0;
            }
        }

        private static int GetBinding(All target)
        {
            lock (Sync)
            {
                int name;
                return Bindings.TryGetValue(BindingKey(target), out name) ? name : 0;
            }
        }

        private static All BindingKey(All target)
        {
            return target == All.Texture2D ? (All)((int)All.Texture2D * 100 + (_activeTexture - All.Texture0)) : target;
        }

        private static void Bind(All target, int name)
        {
            lock (Sync)
                Bindings[BindingKey(target)] = name;
        }

        public static void BindBuffer(All target, int buffer) { Bind(target, buffer); }
        public static void BindTexture(All target, int texture) { Bind(target, texture); }
        public static void BindFramebuffer(All target, int framebuffer) { Bind(target, framebuffer); }
        public static void ActiveTexture(All texture) { _activeTexture = texture; }

        public static void GetInteger(All name, out int value)
        {
            // Only the 2D texture bound on the active unit is answered; any other query gives 0
            // here, where GL would report the real state.
            value = name == All.TextureBinding2D ? GetBinding(All.Texture2D) : 0;
        }

        public static void BufferData(All target, IntPtr size, IntPtr data, All usage) { }
        public static void BufferSubData(All target, IntPtr offset, IntPtr size, IntPtr data) { }

        public static void TexImage2D(All target, int level, int internalFormat, int width, int height, int border, All format, All type, IntPtr pixels) { }
        public static void TexSubImage2D(All target, int level, int xoffset, int yoffset, int width, int height, All format, All type, IntPtr pixels) { }
        public static void CompressedTexImage2D(All target, int level, All internalFormat, int width, int height, int border, int imageSize, IntPtr data) { }
        public static void CompressedTexSubImage2D(All target, int level, int xoffset, int yoffset, int width, int height, All format, int imageSize, IntPtr data) { }

        public static void TexParameter(All target, All name, int value) { }

        public static int CreateShader(All type) { return NextName(); }
        public static void ShaderSource(int shader, string source) { }
        public static void CompileShader(int shader) { }
        public static void DeleteShader(int shader) { }
        public static void GetShader(int shader, All name, out int value)
        {
            // Every shader reports that it compiled, whatever its source, unlike GL, which
            // compiles the source and can report failure.
            value = name == All.CompileStatus ? 1 : 0;
        }
        public static void GetShaderInfoLog(int shader, int bufSize, out int length, StringBuilder infoLog) { length = 0; }

        public static int CreateProgram()
        {
            int program = NextName();
            lock (Sync)
            {
                Programs.Add(program);
                AttachedShaders[program] = new List<int>();
            }
            return program;
        }

        public static void AttachShader(int program, int shader)
        {
            lock (Sync)
                AttachedShaders[program].Add(shader);
        }

        /// <summary>A program links when a vertex and a fragment shader are attached.</summary>
        public static void LinkProgram(int program)
        {
            lock (Sync)
            {
                // Any two attached shaders count here, of whatever type; GL also requires them to
                // have compiled and to be one vertex and one fragment shader.
                if (AttachedShaders[program].Count >= 2)
                    LinkedPrograms.Add(program);
            }
        }

        public static void GetProgram(int program, All name, out int value)
        {
            lock (Sync)
                value = name == All.LinkStatus ? (LinkedPrograms.Contains(program) ? 1 : 0) : 0;
        }

        public static void GetProgramInfoLog(int program, int bufSize, out int length, StringBuilder infoLog)
        {
            length = 0;
        }

        public static void UseProgram(int program)
        {
            lock (Sync)
            {
                // An unlinked program throws here; GL instead records GL_INVALID_OPERATION and
                // keeps the current program.
                if (program != 0 && !LinkedPrograms.Contains(program))
                    throw new InvalidOperationException("GL: program " + program + " is not linked");
            }
            _currentProgram = program;
        }

        public static void DeleteProgram(int program)
        {
            lock (Sync)
            {
                Programs.Remove(program);
                LinkedPrograms.Remove(program);
                AttachedShaders.Remove(program);
            }
            if (_currentProgram == program)
                _currentProgram = 0;
        }

        public static void BindAttribLocation(int program, int index, string name) { }

        /// <summary>Uniform locations are handed out like other names.</summary>
        public static int GetUniformLocation(int program, string name) { return NextName(); }

        public static void Uniform1(int location, int x) { }
        public static void Uniform1(int location, float x) { }
        public static void Uniform2(int location, float x, float y) { }
        public static void Uniform3(int location, float x, float y, float z) { }
        public static void Uniform4(int location, float x, float y, float z, float w) { }
        public static void UniformMatrix2(int location, int count, bool transpose, float[] value) { }
        public static void UniformMatrix3(int location, int count, bool transpose, float[] value) { }

        public static void EnableVertexAttribArray(int index) { }
        public static void VertexAttribPointer(int index, int size, All type, bool normalized, int stride, IntPtr pointer) { }

        public static void Enable(All cap) { }
        public static void Disable(All cap) { }
        public static void Viewport(int x, int y, int width, int height) { }
        public static void Flush() { }
        public static void Scissor(int x, int y, int width, int height) { }
        public static void ClearColor(float red, float green, float blue, float alpha) { }
        public static void ClearStencil(int s) { }
        public static void Clear(int mask) { }
        public static void BlendEquation(All mode) { }
        public static void BlendFunc(All sfactor, All dfactor) { }
        public static void ColorMask(bool red, bool green, bool blue, bool alpha) { }
        public static void StencilFunc(All func, int reference, int mask) { }
        public static void StencilMask(int mask) { }
        public static void StencilOp(All fail, All zfail, All zpass) { }

        // The triangles the draw calls were given, counted per thread (a context is current on one thread): a triangle
        // list's vertices or indices, three a triangle.
        [ThreadStatic] private static long _trianglesDrawn;

        public static long TrianglesDrawn => _trianglesDrawn;

        public static void DrawArrays(All mode, int first, int count) { Drawn(mode, count); }
        public static void DrawElements(All mode, int count, All type, IntPtr indices) { Drawn(mode, count); }

        private static void Drawn(All mode, int count)
        {
            if (mode == All.Triangles)
                _trianglesDrawn += count / 3;
        }
    }
}
