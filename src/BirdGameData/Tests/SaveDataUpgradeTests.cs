/*
 * Runtime tests check that UpgradeSettingsIfNeeded copies the single legacy remember-scope flag of
 * Unknown-version settings into both the camera and binocular remember flags, once for false and
 * once for true.
 */
using BirdGameData.Serialization;
using WelteVikGodot.Testing;
using static WelteVikGodot.Testing.Assert;

namespace BirdGameData.Tests;

public class SaveDataUpgradeTests
{
	[RuntimeUnitTestClass]
	public class SettingsUpgradeTests0To1
	{
		[RuntimeTest]
		public void RememberScopeWasFalse()
		{
			var settings = new Settings
			{
				Version = SettingsVersion.Unknown,
				LegacyRememberScope = false
			};

			// The return value is ignored, so the test relies on the upgrade changing the passed
			// instance in place.
			Settings.UpgradeSettingsIfNeeded(settings);
			IsFalse(settings.RememberCameraScope);
			IsFalse(settings.RememberBinocularScope);
		}

		[RuntimeTest]
		public void RememberScopeWasTrue()
		{
			var settings = new Settings()
			{
				Version = SettingsVersion.Unknown,
				LegacyRememberScope = true
			};

			Settings.UpgradeSettingsIfNeeded(settings);
			IsTrue(settings.RememberCameraScope);
			IsTrue(settings.RememberBinocularScope);
		}
	}
}
