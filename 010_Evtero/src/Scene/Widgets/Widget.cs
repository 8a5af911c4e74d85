/*
 * Touchable UI controls built on scene objects, each drawn through a Style. Widget holds the
 * enabled flag and style, loading and unloading the style's graphics alongside its own; buttons
 * and progress bars load a font and sprite sheet by name, copy their state into a style option and
 * let the style draw it. Button and CheckBox turn touch events into a Down state and an Up event,
 * only while enabled. StackedButton maps its enabled and down state onto a stacked layout and runs
 * the action tied to whichever component that layout makes current.
 */
using System;
using Evtero.Input;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Scene.Widgets.Styles;
using Evtero.Actions;

using System.Runtime.Serialization.Json;

namespace Evtero.Scene.Widgets
{
    public abstract class Widget : SceneObject
    {
        /// <summary>
        /// Starts true in the constructor and is changed through Enable, so EnabledChanged fires
        /// only on real changes.
        /// </summary>
        bool enable;

        public event Action<Widget, bool> EnabledChanged;

        public Widget(Game game, Evtero.Content.IContentManager contentManager, Style style) :
            base(game, contentManager)
        {
            enable = true;
            Style = style;
            // With no style given, one is requested from the default factory for this widget; this
            // runs before subclass constructor bodies, so the factory sees a partly built object.
            if (Style == null) {
                // default style
                Style = StyleFactory.DefaultFactory.GetStyle(this);
            }
        }

        public Widget(Game game, Evtero.Content.IContentManager contentManager) :
            this(game, contentManager, null)
        {
        }

        protected override void LoadComponentGfxContent()
        {
            base.LoadComponentGfxContent();
            // Style can be null, since its public setter accepts any value.
            if (Style != null) {
                Style.LoadGfxContent();
            }
        }

        protected override void UnloadComponentGfxContent()
        {
            base.UnloadComponentGfxContent();
            if (Style != null) {
                Style.UnLoadGfxContent();
            }
        }

        public bool Enable
        {
            get { return enable; }
            set {
                // Setting the same value raises nothing.
                if (enable != value) {
                    enable = value;
                    DoEnabledChange(enable);
                }
            }
        }

        /// <summary>
        /// Public, so callers can raise EnabledChanged without the flag changing.
        /// </summary>
        public void DoEnabledChange(bool enable)
        {
            if (EnabledChanged != null) {
                EnabledChanged(this, enable);
            }
        }

        /// <summary>
        /// 使用的样式。
        /// </summary>
        public Style Style
        {
            get;
            set;
        }

        /// <summary>
        /// 获得指定类型的样式。
        /// </summary>
        public T GetStyle<T>()
            where T : Style
        {
            // Returns null when the style is missing or not of type T, rather than throwing.
            return Style as T;
        }
    }

    public class AbstractButton:
        Widget
    {
        private bool down;

        /// <summary>
        /// 点击时触发。
        /// </summary>
        public event Action<AbstractButton, Touch, Touch> Up;

        /// <summary>
        /// 状态改变时触发。
        /// </summary>
        public event Action<AbstractButton, bool> StateChanged;

        /// <summary>
        /// One option object reused on every draw and refilled from this button each time.
        /// </summary>
        StyleOptionButton styleOption;

        public AbstractButton(Game game, Content.IContentManager contentManager) :
            base(game, contentManager)
        {
            down = false;
            // Buttons take touch input by default.
            IsTouchable = true;
            styleOption = new StyleOptionButton();
        }

        /// <summary>
        /// 使用的字库名称。
        /// </summary>
        public string FontName
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的精灵名称。
        /// </summary>
        public string SpriteName
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的字库。
        /// </summary>
        public AbstractGlyphMap GlyphMap
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的精灵。
        /// </summary>
        public SpriteFrameSheet SpriteFrameSheet
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        public bool Down
        {
            get {
                return down;
            }
            set {
                if (down != value) {
                    down = value;
                    DoStateChanged(down);
                }
            }
        }

        protected void DoStateChanged(bool state)
        {
            if (StateChanged != null) {
                StateChanged(this, state);
            }
        }

        protected void DoUp(Touch begin, Touch end)
        {
            if (Up != null) {
                Up(this, begin, end);
            }
        }

        protected override void LoadComponentGfxContent()
        {
            base.LoadComponentGfxContent();
            // Empty names skip loading and keep whatever GlyphMap or SpriteFrameSheet was assigned
            // before.
            if (!String.IsNullOrEmpty(FontName)) {
                GlyphMap = ContentManager.Load<GlyphMap>(FontName);
            }
            if (!String.IsNullOrEmpty(SpriteName)) {
                SpriteFrameSheet = ContentManager.Load<SpriteFrameSheet>(SpriteName);
            }
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool result = false;
            if (Style != null) {
                // Refreshes the option from the current button state before the style draws it;
                // with no style, false is returned.
                styleOption.InitFrom(this);
                result = Style.Draw(worldState, styleOption, manager);
            }
            return result;
        }
    }

    public class Button:
        AbstractButton
    {
        public Button(Game game, Content.IContentManager contentManager) :
            base(game, contentManager)
        {
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            // Disabled buttons ignore the event entirely, including the base handler.
            if (Enable) {
                if (e is TouchEvent) {
                    Down = true;
                } else if (e is CancelTouchEvent) {
                    Down = false;
                } else if (e is MoveEvent) {
                    MoveEvent eMove = e as MoveEvent;
                    if (!IsInPoint(eMove.MoveTouch.Location)) {
                        Down = false;
                    } else {
                        Down = true;
                    }
                } else if (e is UpEvent) {
                    UpEvent eUp = e as UpEvent;
                    // Up is raised only if the button is still pressed, so a touch that ended
                    // after leaving the button or was cancelled raises nothing.
                    if (Down) {
                        Down = false;
                        DoUp(eUp.Touch, eUp.UpTouch);
                    }
                }
                base.OnTouch(e);
            }
        }
    }

    public class CheckBox:
        AbstractButton
    {
        public CheckBox(Game game, Content.IContentManager contentManager) :
            base(game, contentManager)
        {
        }

        protected override void OnTouch(AbstractTouchEvent e)
        {
            if (Enable) {
                // Toggles only on release inside the bounds; for example, Down goes false to true
                // on one tap and back to false on the next, with Up raised each time, while press,
                // move and cancel events change nothing.
                if (e is UpEvent) {
                    UpEvent eUp = e as UpEvent;
                    if (IsInPoint(eUp.UpTouch.Location)) {
                        Down = !Down;
                        DoUp(eUp.Touch, eUp.UpTouch);
                    }
                }
                base.OnTouch(e);
            }
        }
    }

    public class ProgressBar:
        Widget
    {
        /// <summary>
        /// Reused on every draw and refilled from this bar before the style draws it.
        /// </summary>
        StyleOptionProgressBar styleOption;

        Numeric numeric;

        public ProgressBar(Game game, Evtero.Content.IContentManager manager, Style style) :
            base(game, manager, style)
        {
            styleOption = new StyleOptionProgressBar();
            // The Numeric getter exposes this same instance, which is never replaced.
            numeric = new Numeric();
        }

        public ProgressBar(Game game, Evtero.Content.IContentManager manager) :
            this(game, manager, null)
        {
        }

        public String Format
        {
            get; set;
        }

        /// <summary>
        /// 值。
        /// </summary>
        public Numeric Numeric
        {
            get {
                return this.numeric;
            }
        }

        /// <summary>
        /// 使用的字库名称。
        /// </summary>
        public string FontName
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的精灵名称。
        /// </summary>
        public string SpriteName
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的字库。
        /// </summary>
        public AbstractGlyphMap GlyphMap
        {
            get;
            set;
        }

        /// <summary>
        /// 使用的精灵。
        /// </summary>
        public SpriteFrameSheet SpriteFrameSheet
        {
            get;
            set;
        }

        protected override void LoadComponentGfxContent()
        {
            base.LoadComponentGfxContent();
            if (!String.IsNullOrEmpty(FontName)) {
                // Empty names skip loading, as in AbstractButton.
                GlyphMap = ContentManager.Load<GlyphMap>(FontName);
            }
            if (!String.IsNullOrEmpty(SpriteName)) {
                SpriteFrameSheet = ContentManager.Load<SpriteFrameSheet>(SpriteName);
            }
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool result = false;
            if (Style != null) {
                styleOption.InitFrom(this);
                result = Style.Draw(worldState, styleOption, manager);
            }
            return result;
        }
    }

    /// <summary>
    /// Button whose visual state is handled by a StackedLayout; each state change picks a current
    /// component and starts that component's action.
    /// </summary>
    public class StackedButton:
        Button,
        IStacked
    {
        StackedLayout layout;
        ActionActivator activator;

        public StackedButton(Game game, Content.IContentManager contentManager) :
            base(game, contentManager)
        {
            this.layout = new StackedLayout(this);
            this.layout.CurrentComponentChanged += OnCurrentComponentChange;
            this.activator = new ActionActivator(game);

            // Changes to both Enable and Down recompute the layout's state, so the shown component
            // tracks both flags.
            this.EnabledChanged += delegate(Widget arg1, bool arg2) { UpdateState(); };
            this.StateChanged += delegate(AbstractButton arg1, bool arg2) { UpdateState(); };
        }

        /// <summary>
        /// 管理状态的布局。
        /// </summary>
        public StackedLayout Layout
        {
            get
            {
                return layout;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // Sets the initial state only after base initialization.
            layout.CurrentState = this.GetState();
        }

        protected void UpdateState()
        {
            layout.CurrentState = this.GetState();
        }

        protected void OnCurrentComponentChange(ComplexGameComponent component, String actionId)
        {
            // Stops the running action before choosing the next, so this activator runs at most
            // one action at a time.
            activator.Stop();
            SceneObject obj = component as SceneObject;
            // Components that are not scene objects only stop the current action.
            if (obj != null) {
                AbstractIntervalAction action = null;
                // With no action id, the component's own Id is the key; for example, a component
                // with Id "pressed" and an empty actionId runs the action stored under "pressed"
                // in its Actions. When no entry matches, null is assigned and Start still runs.
                if (String.IsNullOrEmpty(actionId)) {
                    obj.Actions.TryGetValue(component.Id, out action);
                } else {
                    obj.Actions.TryGetValue(actionId, out action);
                }
                activator.Action = action;
                activator.Start();
            }
        }
    }
}
