using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;

namespace ElectricalAddinSDK.General
{
  /// <summary>
  /// AddinContainer is a IoC Container.
  /// </summary>
  /// <example>
  /// <code>
  /// EwApplication application = new EwApplication();
  /// AddinContainer.RegisterInstance(application);
  /// 
  /// EwApplication application2 = AddinContainer.Get&lt;EwApplication&gt;();
  /// </code>
  /// </example>
  public sealed class AddinContainer
  {
    /// <summary>
    /// Keys take the form "TypeName,AssemblyFullName" of the registering add-in, so each add-in
    /// keeps its own instance per type name. Insertion order decides which entry Get returns when
    /// no add-in assembly is found.
    /// </summary>
    OrderedDictionary container = new OrderedDictionary();
    private static readonly System.Lazy<AddinContainer> lazy =
    new System.Lazy<AddinContainer>(() => new AddinContainer());

    /// <summary>
    /// Get a instance of the AddinContainer.
    /// </summary>
    public static AddinContainer Instance
    {
      get
      {
        return lazy.Value;
      }
    }

    /// <summary>
    /// Dispose the AddinContainer.
    /// This call dispose() or close() for each instances registered.
    /// </summary>
    ~AddinContainer()
    {
      Reset();
    }

    #region Public Methods
    /// <summary>
    /// Get a registered instance at the specific type.
    /// </summary>
    /// <typeparam name="T">The type of instance to find.</typeparam>
    /// <returns>the intance.</returns>
    /// <example>
    /// <code>
    /// EwApplication application = new EwApplication();
    /// AddinContainer.RegisterInstance(application);
    /// 
    /// EwApplication application2 = AddinContainer.Get&lt;EwApplication&gt;();
    /// </code>
    /// </example>
    public static T Get<T>() where T : class
    {
      try
      {
        Type serviceTypeRequested = typeof(T);
        var assembly = GetAddinAssembly();
        if (assembly == null)
        {
          foreach (DictionaryEntry kvp in Instance.container)
          {
            // With no calling add-in, the first entry whose type name matches is returned,
            // whichever add-in stored it. Split(',')[0] yields the type name even though the
            // assembly full name also contains commas.
            if ((kvp.Key as string).Split(',')[0] == serviceTypeRequested.Name)
              return kvp.Value as T;
          }
        }
        else
        {
          var serviceTypeRequestedKey = serviceTypeRequested.Name + "," + assembly.FullName;
          foreach (DictionaryEntry kvp in Instance.container)
          {
            if ((kvp.Key as string) == serviceTypeRequestedKey)
              return kvp.Value as T;
          }
        }
      }
      catch { return default(T); }

      return null;
    }

    /// <summary>
    /// Register a instance in the AddinContainer.
    /// </summary>
    /// <typeparam name="TService">The type service.</typeparam>
    /// <param name="instanceToStore">The instance to store.</param>
    /// <example>   
    /// <code>
    /// EwApplication application = new EwApplication();
    /// AddinContainer.RegisterInstance(application);
    /// 
    /// EwApplication application2 = AddinContainer.Get&lt;EwApplication&gt;();
    /// </code>
    /// </example>
    public static void RegisterInstance<TService>(TService instanceToStore) where TService : class
    {
      var assembly = GetAddinAssembly();
      // Only the short type name is used, so two types with the same name in different namespaces
      // share one slot. Registering again replaces the instance without disposing the previous
      // one.
      // With no add-in on the stack the key holds the type name alone, as Get then looks it up.
      var serviceTypeRequestedKey = typeof(TService).Name + "," + assembly?.FullName;
      if (Instance.container.Contains(serviceTypeRequestedKey))
        Instance.container[serviceTypeRequestedKey] = instanceToStore;
      else
        Instance.container.Add(serviceTypeRequestedKey, instanceToStore);
    }

    /// <summary>
    /// Reset/Clear the AddinContainer
    /// </summary>
    public void Reset()
    {
      var assembly = GetAddinAssembly();
      if (assembly == null) return;

      // Keys are copied so the loop can read a key and its value at the same index. Removal waits
      // until after the loop so those indexes stay aligned.
      string[] keys = new string[Instance.container.Keys.Count];
      Instance.container.Keys.CopyTo(keys, 0);

      var keysToDelete = new List<string>();

      for (int i = Instance.container.Count - 1; i >= 0; i--)
      {
        var key = keys[i];
        if (key.Contains(assembly.FullName))
        {
          keysToDelete.Add(key);
          if (Instance.container[i] is IDisposable disposable)
            disposable.Dispose();
        }
      }

      keysToDelete.ForEach((key) =>
      {
        Instance.container.Remove(key);

      });
    }
    #endregion

    private static Assembly GetAddinAssembly()
    {
      try
      {
        // Walks the stack from the innermost frame outward. The first frame whose assembly is not
        // this library, mscorlib or a "System.*" assembly counts as the add-in, so the result
        // depends on who calls. Returns null when no frame qualifies or the walk throws.
        var st = new StackTrace();
        var sf = st.GetFrames();

        foreach (var item in sf)
        {
          var currentAssembly = item.GetMethod().ReflectedType.Assembly;
          var name = currentAssembly.GetName().Name;
          if (name != "ElectricalAddinSDK" && name != "mscorlib" && !name.StartsWith("System."))
            return currentAssembly;
        }
      }
      catch (NullReferenceException ex)
      {
        Console.WriteLine("There was a problem getting Add-in Assembly from this dll: " + ex.Message);
      }
      catch (Exception ex)
      {
        Console.WriteLine("There was a problem getting Add-in Assembly from this dll: " + ex.Message);
      }
      return null;
    }

  }
}
