// Stand-in for the Android photo picker and camera app behind MAUI Essentials' MediaPicker: the photo
// picked (or taken) is the image file named by the PICK_PHOTO setting; unset or missing, the user cancelled.
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace bravivan.stubs.Platform;

/// <summary>
/// Returns the PICK_PHOTO file for both picking and capture, ignoring the options, with
/// IsCaptureSupported fixed true; the multi-photo and video calls throw NotSupportedException,
/// where MAUI's MediaPicker on Android carries them out.
/// </summary>
internal sealed class StandInMediaPicker : IMediaPicker
{
    public bool IsCaptureSupported => true;

    public Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) => Task.FromResult(Photo());

    public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) => Task.FromResult(Photo());

    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions? options = null) => throw new NotSupportedException("The app picks one photo.");

    public Task<FileResult?> PickVideoAsync(MediaPickerOptions? options = null) => throw new NotSupportedException("The app picks no video.");

    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions? options = null) => throw new NotSupportedException("The app picks no video.");

    public Task<FileResult?> CaptureVideoAsync(MediaPickerOptions? options = null) => throw new NotSupportedException("The app takes no video.");

    private static FileResult? Photo() => Environment.GetEnvironmentVariable("PICK_PHOTO") is { Length: > 0 } photo && File.Exists(photo) ? LocalFileResult.Create(photo) : null;
}

/// <summary>
/// On plain net10.0 FileResult.OpenReadAsync throws: its platform part is an internal virtual method.
/// A subclass made at run time, allowed to override it by IgnoresAccessChecksTo, reads the file itself.
/// </summary>
internal static class LocalFileResult
{
    private static readonly Lazy<Type> type = new(Build);

    public static FileResult Create(string path) => (FileResult)Activator.CreateInstance(type.Value, path)!;

    public static Task<Stream> OpenRead(FileBase file) => Task.FromResult<Stream>(File.OpenRead(file.FullPath));

    private static Type Build()
    {
        var assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("LocalFileResult"), AssemblyBuilderAccess.Run);
        var ignoreChecks = typeof(System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute).GetConstructor([typeof(string)])!;
        foreach (var name in new[] { typeof(FileBase).Assembly.GetName().Name!, typeof(LocalFileResult).Assembly.GetName().Name! })
        {
            assembly.SetCustomAttribute(new CustomAttributeBuilder(ignoreChecks, [name]));
        }
        var builder = assembly.DefineDynamicModule("LocalFileResult").DefineType("LocalFileResult", TypeAttributes.Public | TypeAttributes.Sealed, typeof(FileResult));

        var constructor = builder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string)]);
        var il = constructor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Call, typeof(FileResult).GetConstructor([typeof(string)])!);
        il.Emit(OpCodes.Ret);

        var platformOpenRead = typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.Instance | BindingFlags.NonPublic)!;
        var openRead = builder.DefineMethod(platformOpenRead.Name, MethodAttributes.Assembly | MethodAttributes.Virtual | MethodAttributes.HideBySig, typeof(Task<Stream>), Type.EmptyTypes);
        il = openRead.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(LocalFileResult).GetMethod(nameof(OpenRead))!);
        il.Emit(OpCodes.Ret);
        builder.DefineMethodOverride(openRead, platformOpenRead);
        return builder.CreateType();
    }
}
