/*
 * Base for a prioritized, colored text line whose content can refresh every N frames. Update
 * counts frames and calls the virtual UpdateDebugLine when the count reaches SamplesRateInFrame;
 * subclasses override that hook, and the public text constructors create frozen lines that never
 * run it. Ordering and equality use Priority alone.
 */
using System;
using Evtero;

namespace SYDENOR.Common.DebugInfo
{
    public class DebugLine : IComparable<DebugLine>
    {
        protected readonly int SamplesRateInFrame;
        protected bool Freeze;
        public readonly int Priority;

        public static readonly DebugColors DebugColors =
            new DebugColors(new Color(255, 255, 255, 160), new Color(255, 127, 0, 160), new Color(255, 0, 0, 160));

        public bool IsVisible;

        public DebugLine(int priority, string text) : this(priority, text, DebugColors.InfoColor)
        {
        }

        public DebugLine(int priority, string text, Color color) : this(true, priority, 0, text,
            color)
        {
        }

        protected DebugLine(int priority, int samplesRateInFrame) : this(false, priority, samplesRateInFrame,
            string.Empty, DebugColors.InfoColor)
        {
        }

        protected DebugLine(bool freeze, int priority, int samplesRateInFrame, string text, Color color)
        {
            Priority = priority;
            IsVisible = true;
            Freeze = freeze;
            SamplesRateInFrame = samplesRateInFrame;
            // Starting one below the rate makes the first Update fire at once; with rate 3 the
            // counter starts at 2 and fires on calls 1, 4, 7 and so on.
            FramesAfterUpdate = samplesRateInFrame - 1;
            LineWithColor = new LineWithColor(text, color);
        }

        public LineWithColor LineWithColor { get; set; }

        protected int FramesAfterUpdate { get; private set; }

        public virtual void Update(float frameTime)
        {
            if (!Freeze)
            {
                FramesAfterUpdate++;
                if (FramesAfterUpdate == SamplesRateInFrame)
                {
                    UpdateDebugLine(frameTime);
                    FramesAfterUpdate = 0;
                }
            }
        }

        /// <summary>
        /// Counts frames the same way as the float overload, but the GameTime hook it reaches
        /// forwards ElapsedTime in milliseconds to the float hook by default.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (!Freeze)
            {
                FramesAfterUpdate++;
                if (FramesAfterUpdate == SamplesRateInFrame)
                {
                    UpdateDebugLine(gameTime);
                    FramesAfterUpdate = 0;
                }
            }
        }

        public void Update(string text, Color? color = null)
        {
            var debugColor = color ?? DebugColors.InfoColor;
            Update(new LineWithColor(text, debugColor));
        }

        /// <summary>
        /// Replaces the line only when the color differs, and keeps the current text.
        /// </summary>
        public void Update(Color color)
        {
            var lineWtihColor = LineWithColor;
            if (lineWtihColor.Color.Equals(color) == false)
            {
                Update(new LineWithColor(this.LineWithColor.Text, color));
            }
        }

        protected void Update(LineWithColor lineWithColor)
        {
            LineWithColor = lineWithColor;
        }

        protected virtual void UpdateDebugLine(float gameTime)
        {
        }

        protected virtual void UpdateDebugLine(GameTime gameTime)
        {
            UpdateDebugLine((float)gameTime.ElapsedTime.TotalMilliseconds);
        }

        protected bool Equals(DebugLine other)
        {
            return Priority == other.Priority;
        }

        public int CompareTo(DebugLine other)
        {
            // Negated so that sorting puts higher priorities first; priorities 1, 5, 3 sort as 5,
            // 3, 1.
            return -Priority.CompareTo(other.Priority);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals((DebugLine) obj);
        }

        /// <summary>
        /// The hash follows Priority to match Equals, so lines of equal priority count as equal in
        /// hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            return Priority.GetHashCode();
        }
    }
}
