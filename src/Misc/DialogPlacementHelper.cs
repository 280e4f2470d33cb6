/*
 * Saves and restores a WPF window's position, size and maximized state in the current user's
 * registry, with one subkey per window type under the host's company and application names.
 * StoreWindowPlacement writes through WritePlacementInRegistry, and RestoreWindowPlacement reads
 * the same values back. Both open the key through GetWindowRegistryKey. Failures are logged at
 * Debug level and not thrown.
 */
namespace ElectricalAddinSDK.Misc;

using Microsoft.Win32;
using NLog.Fluent;
using System;
using System.Windows;
using ElectricalAddinSDK.General;

public class DialogPlacementHelper
{
    public void RestoreWindowPlacement(Window window)
    {
        try
        {
            using var registryKey = GetWindowRegistryKey(window);
            if (registryKey == null)
            {
                return;
            }

            // If any of the four values is missing, for example the first time a window opens, the
            // window keeps its current placement.
            var top = registryKey.GetValue("Top");
            var left = registryKey.GetValue("Left");
            var height = registryKey.GetValue("Height");
            var width = registryKey.GetValue("Width");
            if (top == null || left == null || height == null || width == null)
            {
                AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Impossible to init {window.GetType().FullName}").Write();
                return;
            }

            // RegistryKey.SetValue stores doubles and bools as their ToString text, so the values
            // are read as strings and parsed. A missing IsMaximized counts as false, and parse
            // errors are caught below.
            window.WindowState = bool.Parse((string)registryKey.GetValue("IsMaximized", "false")) ? WindowState.Maximized : WindowState.Normal;
            window.Top = double.Parse((string)top);
            window.Left = double.Parse((string)left);
            window.Height = double.Parse((string)height);
            window.Width = double.Parse((string)width);
        }
        catch (Exception ex)
        {
            AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Cannot read placement for {window.GetType().FullName}").Property("exception",  ex).Write();
        }
    }

    public bool StoreWindowPlacement(Window window)
    {
        var isMaximized = window.WindowState == WindowState.Maximized;
        // When the window is maximized, RestoreBounds gives the normal-size bounds, so the saved
        // size is not the maximized one. X carries Top and Y carries Left, matching the way
        // WritePlacementInRegistry writes them.
        var placement = new Rect
        {
            X = isMaximized ? window.RestoreBounds.Top : window.Top,
            Y = isMaximized ? window.RestoreBounds.Left : window.Left,
            Height = isMaximized ? window.RestoreBounds.Height : window.Height,
            Width = isMaximized ? window.RestoreBounds.Width : window.Width
        };
        return this.WritePlacementInRegistry(window, placement, isMaximized);
    }

    /// <summary>
    /// Opens or creates HKCU\Software\{company}\{app}\AddIns\Window\{window type full name}, so all
    /// windows of one type share it. The caller owns the returned key and must dispose it; the
    /// intermediate keys are disposed here. Returns null when the company name lookup or any
    /// registry call fails.
    /// </summary>
    private RegistryKey? GetWindowRegistryKey(Window window)
    {
        var appName = AddinContainer.Get<EwAPI.EwApplicationX>().getName();
        var companyName = AddinContainer.Get<EwAPI.EwApplicationX>().getCompanyName(out EwAPI.EwErrorCode errorCode);
        if (errorCode != EwAPI.EwErrorCode.EW_NO_ERROR)
        {
            AddinContainer.Get<NLog.Logger>()?.Debug().Message("Cannot get companyName from Application").Write();
            return null;
        }

        var keyPath = $@"Software\{companyName}\{appName}\AddIns";
        try
        {
            using var addInKey = Registry.CurrentUser.CreateSubKey(keyPath, true);
            if (addInKey == null)
            {
                AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Cannot open {keyPath}").Write();
                return null;
            }

            keyPath += @"\Window";
            using var windowKey = Registry.CurrentUser.CreateSubKey(keyPath, true);
            if (windowKey == null)
            {
                AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Cannot open {keyPath}").Write();
                return null;
            }

            var registryKey = windowKey.CreateSubKey(window.GetType().FullName, true);
            if (registryKey == null)
            {
                AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Cannot open {window.GetType().FullName}").Property("registryKeyPath", keyPath).Write();
                return null;
            }

            return registryKey;
        }
        catch (Exception ex)
        {
            AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Cannot get key for {window.GetType().FullName}").Property("exception",  ex).Write();
            return null;
        }
    }

    private bool WritePlacementInRegistry(Window window, Rect placement, bool isMaximized)
    {
        AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Store position of window {window.GetType().FullName}").Property("placement", placement).Property("isMaximized", isMaximized).Write();
        try
        {
            using var registryKey = GetWindowRegistryKey(window);
            if (registryKey == null)
            {
                return false;
            }
            // Top is written from placement.X and Left from placement.Y, as StoreWindowPlacement
            // filled them.
            registryKey.SetValue("Top", placement.X);
            registryKey.SetValue("Left", placement.Y);
            registryKey.SetValue("Height", placement.Height);
            registryKey.SetValue("Width", placement.Width);
            registryKey.SetValue("IsMaximized", isMaximized);
        }
        catch (Exception ex)
        {
            AddinContainer.Get<NLog.Logger>()?.Debug().Message($"Cannot write placement for {window.GetType().FullName}").Property("exception",  ex).Write();
            return false;
        }

        return true;
    }
}
