/*
 * Wraps an experience amount kept as a string, where a null value becomes "0".
 */
namespace BRITEVEX.Contracts.UserInfo {
	public class Experience {
		public readonly string Value;

		public Experience(string value) {
			Value = value ?? "0";
		}

		public static readonly Experience Zero = new Experience("0");

		public static implicit operator Experience(string value) {
			return new Experience(value);
		}

		/// <summary>
		/// Equal to another Experience or to a plain string with the same text, so Experience("5")
		/// equals "5" but not "05".
		/// </summary>
		public override bool Equals(object obj) {
			var other = obj as Experience;
			if (other != null)
				return Value == other.Value;
			var text = obj as string;
			return text != null && Value == text;
		}

		public override int GetHashCode() {
			return Value.GetHashCode();
		}

		public override string ToString() {
			return Value;
		}
	}
}
