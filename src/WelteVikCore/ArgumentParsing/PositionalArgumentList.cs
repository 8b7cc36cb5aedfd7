namespace WelteVikCore.ArgumentParsing;

/// <summary>
/// The arguments of a typed command, in the order the user typed them.
/// </summary>
public class PositionalArgumentList(IEnumerable<string> userEnteredTokens)
{
    private readonly List<string> _userEnteredTokens = [.. userEnteredTokens];

    public IReadOnlyList<string> GetUserEnteredTokens()
    {
        return _userEnteredTokens;
    }
}
