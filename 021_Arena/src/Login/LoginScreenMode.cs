/*
 * Five login screen modes; Normal is zero and the default value.
 */
namespace BRITEVEX.Arena.Login
{
	public enum LoginScreenMode
	{
		Normal,
		LetUserChoose,
		LetUserChooseAfterError,
		LetUserChooseAfterConnectionError,
		ForceSocialLogin,
	}
}
