/*
 * Runs tests inside the running program without a test framework. Classes marked
 * RuntimeUnitTestClass hold methods marked RuntimeTest, and those methods check their results with
 * this file's Assert. A failed check throws RuntimeTestFailedException. RunAll reaches each test
 * through reflection, logs each result through LocalClient and returns the results in the order it
 * ran them.
 */
using System.Reflection;
using WelteVikGodot.Core;

namespace WelteVikGodot.Testing;

/// <summary>
/// A class whose [RuntimeTest] methods the runner runs.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class RuntimeUnitTestClassAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
public class RuntimeTestAttribute : Attribute
{
}

/// <summary>
/// Failed checks throw rather than return, so a test stops at its first failed check.
/// </summary>
public static class Assert
{
    public static void IsTrue(bool condition)
    {
        if (!condition)
        {
            throw new RuntimeTestFailedException("Expected true, was false");
        }
    }

    public static void IsFalse(bool condition)
    {
        if (condition)
        {
            throw new RuntimeTestFailedException("Expected false, was true");
        }
    }
}

public class RuntimeTestFailedException(string message) : Exception(message);

public readonly record struct RuntimeTestResult(string Name, bool Passed);

public static class RuntimeTestRunner
{
    /// <summary>
    /// Runs each [RuntimeTest] of the [RuntimeUnitTestClass] classes in the assembly, nested ones
    /// included, on a new instance, and reports each test as passed or failed.
    /// </summary>
    public static List<RuntimeTestResult> RunAll(Assembly assembly)
    {
        var results = new List<RuntimeTestResult>();
        foreach (var type in assembly.GetTypes().Where(t => t.GetCustomAttribute<RuntimeUnitTestClassAttribute>() != null))
        {
            // GetMethods finds public methods only, so a marked private method is never run.
            foreach (var method in type.GetMethods().Where(m => m.GetCustomAttribute<RuntimeTestAttribute>() != null))
            {
                var name = $"{type.Name}.{method.Name}";
                try
                {
                    // Reflection wraps any exception from the test, or from its constructor, in
                    // TargetInvocationException; the catch records that as a failure with the
                    // inner message.
                    method.Invoke(Activator.CreateInstance(type), null);
                    LocalClient.Print(name, ": passed");
                    results.Add(new RuntimeTestResult(name, true));
                }
                catch (TargetInvocationException e)
                {
                    LocalClient.Error(name, ": failed: ", e.InnerException?.Message);
                    results.Add(new RuntimeTestResult(name, false));
                }
            }
        }

        return results;
    }
}
