using System.Text.RegularExpressions;

namespace BRITEVEX.Shared.Utils
{
	/// <summary>
	/// Checks the contact details a player types in the in-app user info form (UserInfoDetailsControl): an e-mail
	/// address of the form name@domain.tld, and a phone number of 7 to 15 digits (ITU E.164), optionally led by '+'
	/// and written with spaces, dashes, dots or brackets between the digits.
	/// </summary>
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
			return digits >= MinPhoneDigits && digits <= MaxPhoneDigits;
		}
	}
}
