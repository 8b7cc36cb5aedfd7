namespace WelteVikCore.Core;

/// <summary>
/// Files and folders under a root folder, named by paths relative to it.
/// </summary>
public class RealFileSystem(string rootFolder)
{
    public void CreateDirectory(string relativePath)
    {
        Directory.CreateDirectory(Path.Combine(rootFolder, relativePath));
    }

    /// <summary>
    /// The files with the extension, relative to the root and with their extension: "a.json",
    /// "sub/b.json".
    /// </summary>
    public List<string> GetFilesAt(string relativeFolder, string extension, bool shouldBeRecursive)
    {
        var searchOption = shouldBeRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
        return Directory.GetFiles(Path.Combine(rootFolder, relativeFolder), "*." + extension, searchOption)
            .Select(file => Path.GetRelativePath(rootFolder, file))
            .ToList();
    }

    public string GetCurrentDirectory()
    {
        return rootFolder;
    }
}
