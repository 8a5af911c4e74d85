/*
 * Creates a new Style for a widget by looking up the widget's exact runtime type in a table of
 * constructor functions.
 */
using System;
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene.Widgets.Styles
{
    public class StyleFactory : IStyleFactory
    {
        private readonly Dictionary<Type, Func<RenderSupport, IContentManager, Style>> _dictionary;

        public StyleFactory()
        {
            this._dictionary = new Dictionary<Type, Func<RenderSupport, IContentManager, Style>>();
            this._dictionary.Add(typeof(Button), (g, m) => { return new ButtonStyle(g, m); });
            this._dictionary.Add(typeof(CheckBox), (g, m) => { return new ButtonStyle(g, m); });
            this._dictionary.Add(typeof(ProgressBar), (g, m) => { return new ProgressBarStyle(g, m); });
            this._dictionary.Add(typeof(TextEdit), (g, m) => { return new TextEditStyle(g, m); });

            // Lookup uses GetType, not inheritance, so the stacked subclasses need their own
            // entries; any type without an entry gets null.
            this._dictionary.Add(typeof(StackedButton), (g, m) => { return new ButtonStyle(g, m); });
            this._dictionary.Add(typeof(StackedCheckBox), (g, m) => { return new ButtonStyle(g, m); });
        }

        /// <summary>
        /// Shared instance whose table is filled by the constructor.
        /// </summary>
        public static IStyleFactory DefaultFactory = new StyleFactory();

        public virtual Style GetStyle(Widget widget)
        {
            Style style = null;
            if (this._dictionary.ContainsKey(widget.GetType()))
            {
                // Each call builds a fresh style, whose LoadGfxContent has not yet run.
                style = this._dictionary[widget.GetType()](widget.RenderSupport, widget.ContentManager);
            }
            return style;
        }
    }
}
