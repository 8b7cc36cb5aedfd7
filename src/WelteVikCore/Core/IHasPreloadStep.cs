namespace WelteVikCore.Core;

/// <summary>
/// Config types that load their resources up front; ConfigServer runs the step after loading.
/// </summary>
public interface IHasPreloadStep
{
    void PreloadStep();
}
