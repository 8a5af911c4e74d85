using Evtero.Graphics;
using Evtero.Renderers;

namespace SYDENOR.Common.UI.Controls.GridControl
{
    /// <summary>
    /// Grid configuration.
    /// </summary>
    public readonly struct UniformGridConfiguration
    {
        /// <summary>
        /// Horizontal padding between grid items.
        /// </summary>
        public readonly int HorizontalPadding;
        
        /// <summary>
        /// Vertical padding between grid items.
        /// </summary>
        public readonly int VerticalPadding;
        
        /// <summary>
        /// Grid margin.
        /// </summary>
        public readonly GridMargin Margin;

        /// <summary>
        /// Aligns items horizontal.
        /// </summary>
        public readonly HAlignment HorizontalAlign;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="horizontalPadding">Horizontal padding between grid items.</param>
        /// <param name="verticalPadding">Vertical padding between grid items.</param>
        /// <param name="margin">Grid margin.</param>
        /// <param name="horizontalAlign">Items horizontal alignment.</param>
        public UniformGridConfiguration(
            int horizontalPadding = 0, 
            int verticalPadding = 0, 
            GridMargin margin = default,
            HAlignment horizontalAlign = HAlignment.Near
        )
        {
            HorizontalPadding = horizontalPadding;
            VerticalPadding = verticalPadding;
            Margin = margin;
            HorizontalAlign = horizontalAlign;
        }
    }
}
