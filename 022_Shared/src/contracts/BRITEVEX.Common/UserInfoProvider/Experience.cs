namespace BRITEVEX.Contracts.UserInfo {
	// An amount of experience points as the player's panel shows it (the server's figure, written out whole).
	public class Experience {
		public readonly string Value;

		public Experience(string value) {
			Value = value ?? "0";
		}

		// No experience yet (CoinsPerDollarService's first cache mark).
		public static readonly Experience Zero = new Experience("0");

		// The user info provider gives the figure as text (IUserInfoProvider.Experience).
		public static implicit operator Experience(string value) {
			return new Experience(value);
		}

		// Two amounts are equal when their figures are; a figure given as text compares the same way.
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
