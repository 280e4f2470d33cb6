/*
 * Checks that the add-in container keeps one instance per type for each calling assembly, and that
 * a reset disposes only the current instances of the assembly that calls it.
 */
namespace ElectricalAddinSDK.Tests;

using System;
using ElectricalAddinSDK.General;
using Xunit;

public class AddinContainerTests
{
    [Fact]
    public void KeepsOneInstancePerTypeAndAddinAndResetsOnlyThatAddin()
    {
        var first = new Disposable();
        var second = new Disposable();
        var otherAddins = new Disposable();
        AddinContainer.RegisterInstance(first);
        // The second registration replaces the first, and the replaced instance is never disposed,
        // as the later asserts show.
        AddinContainer.RegisterInstance(second);
        Assert.Same(second, AddinContainer.Get<Disposable>());

        // Delegates called from xunit.assert's code register and reset under that assembly.
        Assert.All(new[] { otherAddins }, AddinContainer.RegisterInstance);
        Assert.Same(second, AddinContainer.Get<Disposable>());

        AddinContainer.Instance.Reset();
        Assert.Null(AddinContainer.Get<Disposable>());
        Assert.True(second.Disposed);
        Assert.False(first.Disposed);
        Assert.False(otherAddins.Disposed);

        // Run through xunit.assert's code, this reset reaches the entry registered there, so only
        // now is otherAddins disposed.
        Assert.Multiple(AddinContainer.Instance.Reset);
        Assert.True(otherAddins.Disposed);
    }

    public class Disposable : IDisposable
    {
        public bool Disposed { get; private set; }

        public void Dispose() => this.Disposed = true;
    }
}
