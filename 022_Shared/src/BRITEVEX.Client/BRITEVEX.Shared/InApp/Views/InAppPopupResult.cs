using System;
using Evtero;

namespace BRITEVEX.Shared.InApp.Views
{
    /// <summary>
    /// Represents popup result. If user just closes popup window view controller will return <see cref="Closed"/>
    /// result. If user clicks button inside popup window view controller will return <see cref="Action"/> result;
    /// a tap on the image itself carries where it touched and the image's area (the in-app's several actions are told
    /// apart by it). A popup that could not be shown returns <see cref="Fail"/>, or a result holding its exception.
    /// Two results are equal when they stand for the same user action and both completed (or both not).
    /// </summary>
    public sealed class InAppPopupResult : IEquatable<InAppPopupResult>
    {
        /// <summary>
        /// All clients should use this result, for popup window to be closed after unknown user action.
        /// </summary>
        public static readonly InAppPopupResult Closed = new InAppPopupResult(InAppUserAction.Close, true);

        /// <summary>
        /// All clients should use this response as a confirmation for user's action.
        /// </summary>
        public static readonly InAppPopupResult Action = new InAppPopupResult(InAppUserAction.ExecuteAction, true);

        /// <summary>The popup could not be shown or its content failed: no user action.</summary>
        public static readonly InAppPopupResult Fail = new InAppPopupResult(InAppUserAction.Close, false);

        // The name other versions' popups close with.
        public static readonly InAppPopupResult Close = Closed;

        // The names the arena's InAppMessageController and the newer in-app popups read the action result by.
        public static readonly InAppPopupResult ActionTriggered = Action;
        public static readonly InAppPopupResult ExecuteAction = Action;

        private InAppPopupResult(InAppUserAction inAppUserAction, bool isCompleted)
        {
            InAppUserAction = inAppUserAction;
            IsCompleted = isCompleted;
        }

        /// <summary>The popup failed with this exception (its video, its content).</summary>
        public InAppPopupResult(Exception exception)
            : this(InAppUserAction.Close, false)
        {
            Exception = exception;
        }

        /// <summary>The user tapped the in-app's image at <paramref name="touchPoint"/>; the image stood in <paramref name="touchZone"/>.</summary>
        public static InAppPopupResult WithTouchPointAndSize(Point touchPoint, Rectangle touchZone)
        {
            return new InAppPopupResult(InAppUserAction.ExecuteAction, true)
            {
                TouchPoint = touchPoint,
                TouchZoneRectangle = touchZone
            };
        }

        public InAppUserAction InAppUserAction { get; }

        /// <summary>False when the popup failed (<see cref="Fail"/>, an exception).</summary>
        public bool IsCompleted { get; }

        public Exception Exception { get; }

        public Point TouchPoint { get; private set; }

        public Rectangle TouchZoneRectangle { get; private set; }

        public bool Equals(InAppPopupResult other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return InAppUserAction == other.InAppUserAction && IsCompleted == other.IsCompleted;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InAppPopupResult);
        }

        public override int GetHashCode()
        {
            return ((int)InAppUserAction * 2) + (IsCompleted ? 1 : 0);
        }

        public static bool operator ==(InAppPopupResult left, InAppPopupResult right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(InAppPopupResult left, InAppPopupResult right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            if (!IsCompleted)
            {
                return Exception != null ? "Fail: " + Exception.Message : "Fail";
            }
            return InAppUserAction == InAppUserAction.ExecuteAction ? "Action" : "Closed";
        }
    }
}
