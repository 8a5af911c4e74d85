/*
 * Result of an in-app popup: the user action, whether the popup completed, and optionally an
 * exception or touch data. Shared static instances cover the common outcomes, and several alias
 * fields refer to the same objects. Equality and hashing look only at the action and the
 * completion flag.
 */
using System;
using Evtero;

namespace BRITEVEX.Shared.InApp.Views
{
    public sealed class InAppPopupResult : IEquatable<InAppPopupResult>
    {
        public static readonly InAppPopupResult Closed = new InAppPopupResult(InAppUserAction.Close, true);

        public static readonly InAppPopupResult Action = new InAppPopupResult(InAppUserAction.ExecuteAction, true);

        public static readonly InAppPopupResult Fail = new InAppPopupResult(InAppUserAction.Close, false);

        /// <summary>
        /// The alias fields hold the same instances as Closed and Action, so reference comparisons
        /// agree whichever name is used.
        /// </summary>
        public static readonly InAppPopupResult Close = Closed;

        public static readonly InAppPopupResult ActionTriggered = Action;
        public static readonly InAppPopupResult ExecuteAction = Action;

        private InAppPopupResult(InAppUserAction inAppUserAction, bool isCompleted)
        {
            InAppUserAction = inAppUserAction;
            IsCompleted = isCompleted;
        }

        /// <summary>
        /// Records a failure: the action is Close and IsCompleted is false, so the result equals
        /// Fail under the equality below.
        /// </summary>
        public InAppPopupResult(Exception exception)
            : this(InAppUserAction.Close, false)
        {
            Exception = exception;
        }

        /// <summary>
        /// Returns a new completed ExecuteAction result. Touch data takes no part in equality, so
        /// it still equals Action.
        /// </summary>
        public static InAppPopupResult WithTouchPointAndSize(Point touchPoint, Rectangle touchZone)
        {
            return new InAppPopupResult(InAppUserAction.ExecuteAction, true)
            {
                TouchPoint = touchPoint,
                TouchZoneRectangle = touchZone
            };
        }

        public InAppUserAction InAppUserAction { get; }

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
            // Doubles the action value and adds the completion bit, so each pair of action and
            // flag gets its own hash. For example, an action value of 1 with IsCompleted true
            // gives 3.
            return ((int)InAppUserAction * 2) + (IsCompleted ? 1 : 0);
        }

        public static bool operator ==(InAppPopupResult left, InAppPopupResult right)
        {
            // Two nulls, or the same instance, are equal; a null left operand with a non-null
            // right operand is not.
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
