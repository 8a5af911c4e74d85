namespace BRITEVEX.Contracts.UserInfo {
	// An amount of experience points as the player's panel shows it (the server's figure, written out whole).
	public class Experience {
		public readonly string Value;

		public Experience(string value) {
			Value = value ?? "0";
		}

		public override string ToString() {
			return Value;
		}
	}
}
