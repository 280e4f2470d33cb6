/*
 * Gives tests a concrete add-in whose public static and instance methods forward to
 * AddinBasicSkeleton's protected registration and logger setup, always passing typeof(TestAddin).
 */
namespace ElectricalAddinSDK.Tests;

using System;
using System.Runtime.Serialization;
using ElectricalAddinSDK.General;
using EwAPI;

[Serializable]
public class TestAddin : AddinBasicSkeleton
{
    public TestAddin()
        : base("not a licence key")
    {
    }

    /// <summary>
    /// Serialization constructor required by [Serializable]; it only forwards to the base.
    /// </summary>
    protected TestAddin(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }

    public static void Register(string title, string description) => RegisterAddin(typeof(TestAddin), title, description);

    public static void Unregister() => UnregisterAddin(typeof(TestAddin));

    public void CallConfigureLogger(EwApplicationX application) => this.ConfigureLogger(application);
}
