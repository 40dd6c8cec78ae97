namespace bravivan.mobile;

/// <summary>
/// Registered by MauiProgram; nothing reads it yet.
/// </summary>
public class RefreshViewState
{
}
