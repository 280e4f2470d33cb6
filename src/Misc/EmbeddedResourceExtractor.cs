/*
 * Copies resources to files on disk and returns their paths. Sources are manifest resources of the
 * assembly held in AddinContainer, Bitmap and Icon objects, and WPF pack-URI resources. Most files
 * go under the host's temporary folder, in a subfolder named after the assembly containing this
 * class; ExtractTempFileFromResource uses the system temp folder. On the failures they check, the
 * string-returning methods return an empty string instead of throwing.
 */
namespace ElectricalAddinSDK.Misc;

using ElectricalAddinSDK.General;
using EwAPI;
using System;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;

public class EmbeddedResourceExtractor
{
    public static bool ExtractFileFromResource(string resourceName, string outputPath, bool deleteIfExist = true)
    {
        // The parent folder is created even when the method then returns false.
        var currentDirectory = Directory.GetParent(outputPath);
        currentDirectory.Create();
        // With deleteIfExist false, an existing file is kept and the result is false; otherwise
        // File.Create overwrites it.
        if (File.Exists(outputPath) && !deleteIfExist)
        {
            return false;
        }

        using Stream stream = AddinContainer.Get<System.Reflection.Assembly>().GetManifestResourceNames()
           .Where(assemblyResourceName => assemblyResourceName == resourceName)
           .Select(assemblyResourceName => AddinContainer.Get<System.Reflection.Assembly>().GetManifestResourceStream(resourceName))
           .FirstOrDefault();

        // Null means no manifest resource has exactly this name; the comparison is ordinal and
        // case-sensitive.
        if (stream == null)
        {
            return false;
        }

        using FileStream outputFile = File.Create(outputPath);
        stream.CopyTo(outputFile);

        return true;
    }

    public static string ExtractResourceFileInApplicationTemp(string resourceName)
    {
        var errorCode = EwAPI.EwErrorCode.EW_NO_ERROR;
        var temporaryPath = AddinContainer.Get<EwApplicationX>().getFolderPath(EwAPI.EwApplicationFolderPathValue.kApplicationFolderTemporary, out errorCode);
        if (errorCode != EwAPI.EwErrorCode.EW_NO_ERROR)
        {
            return string.Empty;
        }

        // For example, resourceName "Data.xml" goes to <host temp>\<assembly name>\Data.xml and
        // overwrites any earlier copy.
        var outputPath = Path.Combine(temporaryPath, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, resourceName);
        if (!ExtractFileFromResource(resourceName, outputPath))
        {
            return string.Empty;
        }

        return outputPath;
    }

    public static string ExtractTempFileFromResource(string resourceName)
    {
        var extension = Path.GetExtension(resourceName);
        string outputPath;
        // Without an extension, Path.GetTempFileName creates an empty file that the extraction
        // then overwrites. With an extension, a GUID name keeps it, e.g. "x.json" becomes <system
        // temp>\<guid>.json.
        if (extension == string.Empty)
        {
            outputPath = Path.GetTempFileName();
        }
        else
        {
            outputPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + extension);
        }

        if (!ExtractFileFromResource(resourceName, outputPath))
        {
            return string.Empty;
        }

        return outputPath;
    }

    public static string ExtractBitmapResourceInApplicationTemp(Bitmap bitmap)
    {
        var errorCode = EwAPI.EwErrorCode.EW_NO_ERROR;
        var temporaryPath = AddinContainer.Get<EwApplicationX>().getFolderPath(EwAPI.EwApplicationFolderPathValue.kApplicationFolderTemporary, out errorCode);
        if (errorCode != EwAPI.EwErrorCode.EW_NO_ERROR)
        {
            return string.Empty;
        }

        // A fresh GUID file name means each call writes a new file.
        var outputPath = Path.Combine(temporaryPath, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, Guid.NewGuid().ToString() + ".png");
        var currentDirectory = Directory.GetParent(outputPath);
        currentDirectory.Create();
        try
        {
            bitmap.Save(outputPath);
        }
        catch (Exception)
        {
            return string.Empty;
        }

        return outputPath;
    }

    public static string ExtractIconResourceInApplicationTemp(Icon icon)
    {
        var errorCode = EwAPI.EwErrorCode.EW_NO_ERROR;
        var temporaryPath = AddinContainer.Get<EwApplicationX>().getFolderPath(EwAPI.EwApplicationFolderPathValue.kApplicationFolderTemporary, out errorCode);
        if (errorCode != EwAPI.EwErrorCode.EW_NO_ERROR)
        {
            return string.Empty;
        }

        var outputPath = Path.Combine(temporaryPath, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, Guid.NewGuid().ToString() + ".ico");
        var currentDirectory = Directory.GetParent(outputPath);
        currentDirectory.Create();
        try
        {
            var fileStream = new FileStream(outputPath, FileMode.Create);
            icon.Save(fileStream);
            fileStream.Close();
        }
        catch (Exception)
        {
            return string.Empty;
        }

        return outputPath;
    }

    public static string ExtractFileFromResourceWithPackUri(string packgUri)
    {
        var temporaryPath = AddinContainer.Get<EwApplicationX>().getFolderPath(EwAPI.EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwAPI.EwErrorCode errorCode);
        if (errorCode != EwAPI.EwErrorCode.EW_NO_ERROR)
        {
            return string.Empty;
        }

        var filename = Path.GetFileName(PackUriHelper.GetPartUri(new Uri(packgUri))?.OriginalString.Split(';').Last());
        if (string.IsNullOrEmpty(filename))
        {
            return string.Empty;
        }

        // The file goes straight into the host temporary folder, not into the assembly subfolder,
        // and FileMode.Create overwrites a file with the same name.
        var outputPath = Path.Combine(temporaryPath, filename);
        using (Stream inputFile = Application.GetResourceStream(new Uri(packgUri)).Stream)
        {
            using (FileStream outputFile = new FileStream(outputPath, FileMode.Create))
            {
                inputFile.CopyTo(outputFile);
            }
        }

        return outputPath;
    }
}
