/*
 * Adds pixel dimensions and their cached reciprocals to Texture. SpriteBatch reads these internal
 * fields directly to turn pixel rectangles into UVs. Every SetData overload fills in defaults
 * (level 0 and the whole texture) and ends in the abstract SetDataInternal with a raw pointer. The
 * array overloads pin the array for the call.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Graphics
{
    public abstract class Texture2D : Texture
    {
        #region Fields

        /// <summary>
        /// Reciprocals are cached so UV math multiplies instead of dividing.
        /// </summary>
        internal float _inverseWidth;
        internal float _inverseHeight;
        internal int _width;
        internal int _height;

        #endregion

        #region Initialization

        protected Texture2D(IGraphicsDevice device, SurfaceFormat format, int width, int height, bool premultipliedAlpha) :
            base(device, format, premultipliedAlpha)
        {
            _width = width;
            _height = height;

            // Float division, so a zero dimension gives an infinite reciprocal rather than an
            // exception.
            _inverseWidth = 1.0f / width;
            _inverseHeight = 1.0f / height;
        }

        #endregion

        #region Properties

        public int Width { get { return _width; } }

        public int Height { get { return _height; } }

        #endregion

        #region Public methods

        #region Pointers

        public void SetData(IntPtr ptr)
        {
            SetData(ptr, 0, 0, 0, _width, _height);
        }

        public void SetData(IntPtr ptr, int level)
        {
            SetData(ptr, level, 0, 0, _width, _height);
        }

        /// <summary>
        /// Level 0 is assumed; the region is given by offset and size.
        /// </summary>
        public void SetData(IntPtr ptr, int xOffset, int yOffset, int width, int height)
        {
            SetData(ptr, 0, xOffset, yOffset, width, height);
        }

        public void SetData(IntPtr ptr, int level, int xOffset, int yOffset, int width, int height)
        {
            SetDataInternal(ptr, level, xOffset, yOffset, width, height);
        }

        #endregion

        #region Arrays

        public void SetData<T>(T[] data) where T : struct
        {
            SetData(data, 0, 0, 0, _width, _height);
        }

        public void SetData<T>(T[] data, int level) where T : struct
        {
            SetData(data, level, 0, 0, _width, _height);
        }

        public void SetData<T>(T[] data, int xOffset, int yOffset, int width, int height)
        {
            SetData(data, 0, xOffset, yOffset, width, height);
        }

        public void SetData<T>(T[] data, int level, int xOffset, int yOffset, int width, int height)
        {
            // Pinning keeps the array in place while SetDataInternal reads through the pointer;
            // the handle is freed right after.
            var pinnedHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
            SetDataInternal(pinnedHandle.AddrOfPinnedObject(), level, xOffset, yOffset, width, height);
            pinnedHandle.Free();
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// Implementations upload width by height pixels at the offset into mip level `level`. They
        /// receive a pointer that is valid only for the call.
        /// </summary>
        protected abstract void SetDataInternal(IntPtr data, int level, int xOffset, int yOffset, int width, int height);

        #endregion
    }
}
