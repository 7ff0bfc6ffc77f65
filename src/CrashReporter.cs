using Welrinor;

/// <summary>
/// Empty singleton; any behaviour comes from WelrinorSingleton alone.
/// </summary>
public class CrashReporter : WelrinorSingleton <CrashReporter>
{
}
