using System.Diagnostics;

namespace WelteVikCore.MacOS;

public static class AppleScript
{
    /// <summary>
    /// Runs the script with osascript. The script is passed as one argument, with no shell in
    /// between, so nothing in it needs escaping.
    /// </summary>
    public static void RunEscaped(string script)
    {
        var startInfo = new ProcessStartInfo("osascript") { ArgumentList = { "-e", script } };
        using var process = Process.Start(startInfo);
        process?.WaitForExit();
    }
}
