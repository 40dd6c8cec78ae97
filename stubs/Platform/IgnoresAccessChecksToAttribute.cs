// Stand-in helper for the Essentials stand-in (StandInMediaPicker): the attribute the runtime reads to let
// LocalFileResult's run-time assembly reach Essentials' internal FileBase.PlatformOpenReadAsync (the compiler has none).
namespace System.Runtime.CompilerServices;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal sealed class IgnoresAccessChecksToAttribute(string assemblyName) : Attribute
{
    public string AssemblyName { get; } = assemblyName;
}
