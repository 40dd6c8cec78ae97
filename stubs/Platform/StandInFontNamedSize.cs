// Stand-in for the Android platform's named font sizes (FontSize="Small" in the camera pages' XAML),
// which MAUI asks the platform for through DependencyService.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace bravivan.stubs.Platform;

public class StandInFontNamedSize : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Caption => 12,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        NamedSize.Title => 24,
        NamedSize.Header => 96,
        NamedSize.Body or NamedSize.Subtitle => 16,
        _ => 14,
    };
}
