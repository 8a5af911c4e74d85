/*
 * Wraps a single value of any type in a read-only field.
 */
namespace BRITEVEX.EventBusExtensions {
	public class Box<T> {
		public readonly T Value;

		public Box( T value ) {
			this.Value = value;
		}
	}
}
