/*
 * Pairs a credential type with its string value.
 */
using BRITEVEX.Shared.Login;

namespace BRITEVEX.Shared.Analytics
{
	public class SessionCredential
	{
		public CredentialType CredentialType;
		public string CredentialValue;
	}
}
