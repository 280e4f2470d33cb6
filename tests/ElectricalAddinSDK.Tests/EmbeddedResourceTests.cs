/*
 * Extracts the test assembly's embedded text, bitmap and icon resources to a chosen path, to the
 * add-in's folder inside the host temporary folder, or to the system temporary folder. In these
 * cases a failure shows as false or as an empty path, not as an exception.
 */
namespace ElectricalAddinSDK.Tests;

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ElectricalAddinSDK.Misc;
using Xunit;

public class EmbeddedResourceTests : HostTest
{
    private const string Content = "Hello from an embedded resource.\n";

    private string AddinTemp => Path.Combine(this.Application.getFolderPath(EwAPI.EwApplicationFolderPathValue.kApplicationFolderTemporary, out _), "ElectricalAddinSDK");

    [Fact]
    public void WritesAResourceToAFile()
    {
        var outputPath = Path.Combine(this.AddinTemp, "out", "hello.txt");

        Assert.True(EmbeddedResourceExtractor.ExtractFileFromResource("hello.txt", outputPath));

        Assert.Equal(Content, File.ReadAllText(outputPath));
        File.WriteAllText(outputPath, "kept");
        // With deleteIfExist false, an existing file is left untouched and false is returned.
        Assert.False(EmbeddedResourceExtractor.ExtractFileFromResource("hello.txt", outputPath, deleteIfExist: false));
        Assert.Equal("kept", File.ReadAllText(outputPath));
        Assert.False(EmbeddedResourceExtractor.ExtractFileFromResource("missing.txt", Path.Combine(this.AddinTemp, "missing.txt")));
    }

    [Fact]
    public void WritesAResourceToTheHostTemporaryFolderOrATempFile()
    {
        var inHostTemp = EmbeddedResourceExtractor.ExtractResourceFileInApplicationTemp("hello.txt");
        var tempFile = EmbeddedResourceExtractor.ExtractTempFileFromResource("hello.txt");

        Assert.Equal(Path.Combine(this.AddinTemp, "hello.txt"), inHostTemp);
        Assert.Equal(Content, File.ReadAllText(inHostTemp));
        // Path.GetTempPath ends with a separator and GetDirectoryName does not, so one is appended
        // before comparing.
        Assert.Equal((Path.GetTempPath(), ".txt"), (Path.GetDirectoryName(tempFile) + Path.DirectorySeparatorChar, Path.GetExtension(tempFile)));
        Assert.Equal(Content, File.ReadAllText(tempFile));
        Assert.Equal(string.Empty, EmbeddedResourceExtractor.ExtractResourceFileInApplicationTemp("missing.txt"));
        Assert.Equal(string.Empty, EmbeddedResourceExtractor.ExtractTempFileFromResource("missing.txt"));
    }

    [Fact]
    public void SavesBitmapsAndIconsInTheHostTemporaryFolder()
    {
        var bitmapPath = EmbeddedResourceExtractor.ExtractBitmapResourceInApplicationTemp(new Bitmap(4, 4));
        var iconPath = EmbeddedResourceExtractor.ExtractIconResourceInApplicationTemp(SystemIcons.Application);

        Assert.Equal((this.AddinTemp, ".png"), (Path.GetDirectoryName(bitmapPath), Path.GetExtension(bitmapPath)));
        // These are the first four bytes of every PNG file, so the bitmap was saved as PNG and not
        // just given the extension.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(bitmapPath).Take(4));
        Assert.Equal((this.AddinTemp, ".ico"), (Path.GetDirectoryName(iconPath), Path.GetExtension(iconPath)));
        // Reloading the icon and comparing its width shows the file is a readable icon of the same
        // size.
        Assert.Equal(SystemIcons.Application.Width, new Icon(iconPath).Width);
    }
}
