/*
 * Checks user-entered email and phone strings. Each method rejects null, empty or whitespace-only
 * input and trims the rest before testing it. An email must match a local part, an @,
 * dot-separated host labels and an ending of two or more letters. A phone number must use only the
 * allowed characters and hold 7 to 15 digits.
 */
using System.Text.RegularExpressions;

namespace BRITEVEX.Shared.Utils
{
	public static class UserInfoDetailsValidator
	{
		private const int MinPhoneDigits = 7;
		private const int MaxPhoneDigits = 15;

		private static readonly Regex EmailPattern = new Regex(
			@"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9](?:[A-Za-z0-9\-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9\-]*[A-Za-z0-9])?)*\.[A-Za-z]{2,}$",
			RegexOptions.CultureInvariant);

		private static readonly Regex PhonePattern = new Regex(@"^\+?[0-9 ()\-.]+$", RegexOptions.CultureInvariant);

		public static bool IsEmailDataValid(string email)
		{
			if (string.IsNullOrWhiteSpace(email))
				return false;
			email = email.Trim();
			return !email.Contains("..") && EmailPattern.IsMatch(email);
		}

		public static bool IsPhoneDataValid(string phone)
		{
			if (string.IsNullOrWhiteSpace(phone))
				return false;
			phone = phone.Trim();
			if (!PhonePattern.IsMatch(phone))
				return false;
			int digits = 0;
			foreach (var c in phone)
			{
				if (c >= '0' && c <= '9')
					digits++;
			}
			// "+1 (555) 123-4567" has 11 digits and passes, while "123-45" has only 5 and fails.
			return digits >= MinPhoneDigits && digits <= MaxPhoneDigits;
		}
	}
}
