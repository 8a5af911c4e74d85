/*
 * Runs the age check as a popup and ends with a result of either Proceeed or Exit. Failed attempts
 * are counted in persisted settings, and once the allowed tries are used up a timed lockout
 * starts. OnInitialize builds the screen only when the feature is enabled. OnStart then chooses
 * between completing at once and showing the popup, and the screen's button events drive every
 * later step.
 */
using System;
using Autofac.Features.Indexed;
using ContentSystem;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;

namespace BRITEVEX.Arena
{
	public class AgeVerificationController : UIControllerWithResultBase<AgeVerificationController.VerificationResult>
	{
		public enum VerificationResult
		{
			Exit,
			Proceeed,
		}

		private readonly AgeVerificationSettings _ageVerificationSettings;
		private AgeVerificationScreen _ageVerificationScreen;
		private bool _assetsAvailiable;

		public AgeVerificationController(UIFactory uiFactory, AgeVerificationSettings ageVerificationSettings, IAnonimusOverlayFactory overlayFactory) : base(uiFactory, overlayFactory)
		{
			_ageVerificationSettings = ageVerificationSettings;
		}

		protected override void OnInitialize()
		{
			if (_ageVerificationSettings.Enabled)
			{
				try
				{
					// If the screen's content is missing, the ContentException is caught and the
					// check is skipped rather than failing.
					_ageVerificationScreen = UIFactory.CreateAndInitialize<AgeVerificationScreen>();
					_ageVerificationScreen.AutohideKeyboard = _ageVerificationSettings.AutohideKeyboard;
					// The cast truncates, so a 90-minute timeout is shown as 1 hour.
					_ageVerificationScreen.TimeoutHours = (int) _ageVerificationSettings.Timeout.TotalHours;
					_ageVerificationScreen.HideKeyboardAfter = 2;
					_assetsAvailiable = true;
				}
				catch (ContentException)
				{
					_assetsAvailiable = false;
				}
			}
		}

		protected override async void OnStart()
		{
			if (_ageVerificationSettings.Enabled && _assetsAvailiable)
			{
				// A previously stored age at or above the minimum skips the popup entirely.
				if (AlreadyVerified)
				{
					Complete(VerificationResult.Proceeed);
					return;
				}

				if (LockedOut)
				{
					_ageVerificationScreen.ShowTryAgainScreen();
				}
				else
				{
					// Reached only when no lockout is active. If an earlier lockout has since
					// expired, this restores a full set of tries.
					ResetRetriesIfNeeded();
				}

				_ageVerificationScreen.ValidateClicked += OnValidateClicked;
				_ageVerificationScreen.ExitClicked += OnExitClicked;

				await this.ShowPopup(_ageVerificationScreen);
			}
			else
			{
				if (!_ageVerificationSettings.Enabled)
				{
					// Storing int.MaxValue makes AlreadyVerified true on later runs, even if the
					// feature is enabled afterwards. When only the assets are missing, nothing is
					// stored.
					SetVerified();
				}
				Complete(VerificationResult.Proceeed);
			}
		}

		protected override void OnStop()
		{
		}


		protected override void OnDispose()
		{
			// The screen is null when the feature is disabled or its content failed to load.
			_ageVerificationScreen.DisposeIfNotNull();
		}

		private bool LockedOut
		{
			get
			{
				var lockoutStartAt = _ageVerificationSettings.LockoutStartDateTime.Value;
				// Example: a lockout that started at 10:00 UTC with a 4-hour timeout lasts until
				// 14:00 UTC.
				var lockedOut = lockoutStartAt.HasValue && lockoutStartAt.Value + _ageVerificationSettings.Timeout > DateTime.UtcNow;
				return lockedOut;
			}
		}

		private bool AlreadyVerified
		{
			get { return _ageVerificationSettings.LastVerifiedAge.Value >= _ageVerificationSettings.MinimalAge; }
		}

		private bool HasTries
		{
			get { return _ageVerificationSettings.CurrentTry.Value <= _ageVerificationSettings.ConsecutiveTries; }
		}

		private void OnExitClicked()
		{
			// An expired lockout is cleared here, so exiting after the wait offers the validate
			// screen again instead of ending.
			if (!LockedOut)
			{
				ResetRetriesIfNeeded();
			}

			if (HasTries)
			{
				_ageVerificationScreen.ShowValidateScreen();
			}
			else
			{
				Complete(VerificationResult.Exit);
			}
		}

		private void OnValidateClicked()
		{
			var age = _ageVerificationScreen.Age;
			if (age.HasValue && IsValidAge(age.Value))
			{
				_ageVerificationSettings.LastVerifiedAge.Value = age.Value;
				Complete(VerificationResult.Proceeed);
			}
			else
			{
				// With ConsecutiveTries = 3 the counter goes 1 to 2 to 3, each time showing the
				// exit screen. The third failure makes it 4, which exceeds 3 and starts the
				// lockout.
				_ageVerificationSettings.CurrentTry.Value++;

				if (HasTries)
				{
					_ageVerificationScreen.ShowExitScreen();
				}
				else
				{
					Lockout();
				}
			}
		}

		private void SetVerified()
		{
			_ageVerificationSettings.LastVerifiedAge.Value = int.MaxValue;
		}

		private void Lockout()
		{
			// The flag stays set after the lockout expires, until ResetRetriesIfNeeded clears it
			// together with the try counter.
			_ageVerificationSettings.LockoutStarted.Value = true;
			_ageVerificationSettings.LockoutStartDateTime.Value = DateTime.UtcNow;
			_ageVerificationScreen.ShowTryAgainScreen();
		}

		private void ResetRetriesIfNeeded()
		{
			if (_ageVerificationSettings.LockoutStarted.Value)
			{
				_ageVerificationSettings.CurrentTry.Value = 1;
				_ageVerificationSettings.LockoutStarted.Value = false;
			}
		}

		private bool IsValidAge(int age)
		{
			return age >= _ageVerificationSettings.MinimalAge;
		}
	}
}
