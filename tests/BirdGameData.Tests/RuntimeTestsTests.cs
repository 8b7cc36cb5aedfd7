/*
 * Runs the runtime tests in the assembly holding Settings and requires a named settings-upgrade
 * test among the results, with none failing.
 */
using BirdGameData.Serialization;
using WelteVikGodot.Testing;
using Assert = Xunit.Assert;
using Xunit;

namespace BirdGameData.Tests;

public class RuntimeTestsTests
{
    [Fact]
    public void TheLibrarysRuntimeTestsPass()
    {
        var results = RuntimeTestRunner.RunAll(typeof(Settings).Assembly);

        Assert.Contains(results, r => r.Name == "SettingsUpgradeTests0To1.RememberScopeWasTrue");
        // Selecting names makes a failure show which tests failed.
        Assert.Empty(results.Where(r => !r.Passed).Select(r => r.Name));
    }
}
