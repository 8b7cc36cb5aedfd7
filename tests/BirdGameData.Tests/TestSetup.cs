using System.Runtime.CompilerServices;
using Xunit;

// ConfigServer, PhotographDb and the analytics id counters are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BirdGameData.Tests;

internal static class TestSetup
{
    /// <summary>
    /// user:// goes to a fresh folder of the test run, not to the user's own data.
    /// </summary>
    [ModuleInitializer]
    internal static void UseTemporaryUserFolder()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("birdgame-tests").FullName);
    }
}
