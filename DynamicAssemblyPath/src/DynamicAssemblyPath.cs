/*
 * Redirects assembly loading to caller-supplied file paths chosen by process bitness. The first
 * Set call creates one shared instance, whose constructor subscribes a handler to the current
 * AppDomain's AssemblyResolve event. The handler looks up the simple name of an unresolved
 * assembly in the 32-bit or 64-bit map and loads that file. Clear empties both maps, unsubscribes
 * the handler and drops the instance, so a later Set starts afresh.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DynamicAssemblyPath
{
  public class DynamicAssemblyPath
  {
    private ResolveEventHandler m_handler;
    private static DynamicAssemblyPath instance = null;
    /// <summary>
    /// IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one, so its size tells the bitness.
    /// </summary>
    private static Boolean Is64BitProcess()
    {
      return (Marshal.SizeOf(typeof(IntPtr)) > 4);
    }

    private static void CreateInstance()
    {
      // Creating the instance also subscribes the handler, so this happens once until Clear resets
      // it.
      if (instance == null)
      {
        instance = new DynamicAssemblyPath();
      }
    }

    private Dictionary<string, string> m_64BitAssemblies = new Dictionary<string, string>();
    private Dictionary<string, string> m_32BitAssemblies = new Dictionary<string, string>();

    private DynamicAssemblyPath()
    {
      m_handler = new ResolveEventHandler(currentDomain_AssemblyResolve);
      AppDomain.CurrentDomain.AssemblyResolve += m_handler;
    }

    private Assembly currentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
    {
      Assembly myAssembly = null;
      try
      {
        int commaIndex = args.Name.IndexOf(",");
        string assemblyName = (commaIndex < 0) ? args.Name : args.Name.Substring(0, commaIndex);
        // Returning null for an unregistered name leaves resolution to other handlers or the
        // normal load failure.
        if ((!Is64BitProcess()) && (!m_32BitAssemblies.ContainsKey(assemblyName)))
        {
          return null;
        }
        if (Is64BitProcess() && (!m_64BitAssemblies.ContainsKey(assemblyName)))
        {
          return null;
        }
        if (Is64BitProcess())
        {
          myAssembly = Assembly.LoadFrom(m_64BitAssemblies[assemblyName]);
        }
        else
        {
          myAssembly = Assembly.LoadFrom(m_32BitAssemblies[assemblyName]);
        }
      }
      catch
      {
      }
      // A failing LoadFrom is swallowed, so the caller gets null just as for an unknown name.
      return myAssembly;
    }

    public static void Set(string AIAssemblyName, string AIAlternatePath)
    {
      CreateInstance();
      // An existing entry is kept, so a second Set for the same name does not replace its path.
      if (!instance.m_32BitAssemblies.ContainsKey(AIAssemblyName))
      {
        instance.m_32BitAssemblies.Add(AIAssemblyName, AIAlternatePath);
      }
      if (!instance.m_64BitAssemblies.ContainsKey(AIAssemblyName))
      {
        instance.m_64BitAssemblies.Add(AIAssemblyName, AIAlternatePath);
      }
    }

    public static void Set(string AIAssemblyName, string AI32BitDLLPath, string AI64BitDLLPath)
    {
      CreateInstance();
      if (!instance.m_32BitAssemblies.ContainsKey(AIAssemblyName))
      {
        instance.m_32BitAssemblies.Add(AIAssemblyName, AI32BitDLLPath);
      }
      if (!instance.m_64BitAssemblies.ContainsKey(AIAssemblyName))
      {
        instance.m_64BitAssemblies.Add(AIAssemblyName, AI64BitDLLPath);
      }
    }

    public static void Clear()
    {
      if (instance != null)
      {
        instance.m_64BitAssemblies.Clear();
        instance.m_32BitAssemblies.Clear();
        // Removal works because m_handler is the same delegate instance added in the constructor.
        AppDomain.CurrentDomain.AssemblyResolve -= instance.m_handler;
      }
      instance = null;
    }
  }
}
