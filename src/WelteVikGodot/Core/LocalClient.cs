namespace WelteVikGodot.Core;

/// <summary>
/// Log lines: the arguments are joined with no separator, as Godot's print does.
/// </summary>
public static class LocalClient
{
    public static void Print(params object[] what)
    {
        Console.WriteLine(string.Concat(what));
    }

    public static void Error(params object[] what)
    {
        Console.Error.WriteLine(string.Concat(what));
    }
}
