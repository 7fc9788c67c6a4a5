using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    // ReSharper disable once CheckNamespace
            

    [ComVisible(false)]
    public static class VPExtensionHelper
    {
        /// <summary>
        /// call the instance method of the.
        /// </summary>
        /// <param name="instance">Class instance</param>
        /// <param name="methodName">The method name</param>
        /// <param name="types">The parameter types</param>
        /// <param name="parameters">The method parameter</param>
        /// <remarks><code>Clean</code></remarks>
        /// <returns>Object contains the return value of the method</returns>
        public static object InvokeMethod(object instance, string methodName, Type[] types, object[] parameters)
        {
            // Returns null when the instance is null, when no method matches, and when the method
            // itself returns null or is void, so callers cannot tell these cases apart.
            if (instance != null)
            {
                // Only public methods whose parameter types equal types exactly are found; a null
                // types array throws.
                MethodInfo method = instance.GetType().GetMethod(methodName, types);

                if (method != null && method.IsPublic)
                {
                    // Exceptions thrown inside the invoked method arrive wrapped in
                    // TargetInvocationException.
                    return method.Invoke(instance, parameters);
                }
            }

            return null;
        }

        /// <summary>
        /// Set the property value of the instance.
        /// </summary>
        /// <param name="instance">Class instance</param>
        /// <param name="propertyName">The name of the class member</param>
        /// <param name="value">The value of the class member</param>
        /// <remarks><code>Clean</code></remarks>
        public static void SetPropertyValue(object instance, string propertyName, object value)
        {
            if (instance == null)
            {
                return;
            }

            // Missing or read-only properties are skipped silently; a value of the wrong type
            // makes SetValue throw.
            PropertyInfo property = instance.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

            if (property != null &&
                property.CanWrite)
            {
                property.SetValue(instance, value, null);
            }
        }

        /// <summary>
        /// Return the property value of the class instance.
        /// </summary>
        /// <param name="instance">The class instance</param>
        /// <param name="propertyName">The name of the property</param>
        /// <typeparam name="TRetVal">Type of return value</typeparam>
        /// <remarks><code>Clean</code></remarks>
        /// <returns>Returns a set class property</returns>
        public static TRetVal GetPropertyValue<TRetVal>(object instance, string propertyName)
        {
            if (instance == null)
            {
                return default(TRetVal);
            }

            PropertyInfo property = instance.GetType().GetProperty(propertyName);

            // The declared type must equal TRetVal exactly, so a string property read as object
            // gives default.
            if (property != null &&
                property.CanRead &&
                property.PropertyType == typeof(TRetVal))
            {
                return (TRetVal)property.GetValue(instance, null);
            }

            return default(TRetVal);
        }

        /// <summary>
        /// The type object is passed as the target, which a static property ignores.
        /// </summary>
        public static TRetVal GetPropertyValue<TRetVal>(Type type, string propertyName)
        {
            if (type == null)
            {
                return default(TRetVal);
            }

            PropertyInfo property = type.GetProperty(propertyName);

            if (property != null &&
                property.CanRead)
            {
                return (TRetVal)property.GetValue(type, null);
            }

            return default(TRetVal);
        }

        /// <summary>
        /// Returns the properties of the class instance.
        /// </summary>
        /// <param name="instance">The class instance</param>
        /// <param name="propertyName">The name of the property</param>
        /// <remarks><code>Getter</code></remarks>
        /// <returns>property of the instance class</returns>
        public static PropertyInfo GetProperty(object instance, string propertyName)
        {
            if (instance == null)
            {
                return null;
            }

            return instance.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// Returns all other active processes named after the entry assembly.
        /// Exception: the process itself.
        /// </summary>
        /// <param name="currentProcess">Process tested</param>
        /// <returns>Collection of processes</returns>
        public static IEnumerable<Process> ActiveProcessesOfMine(this Process currentProcess)
        {
            Collection<Process> processes = new Collection<Process>();

            // Without an entry assembly the result is always empty.
            if (Assembly.GetEntryAssembly() != null)
            {
                AssemblyName assemblyName = new AssemblyName(Assembly.GetEntryAssembly().FullName);

                foreach (Process process in System.Diagnostics.Process.GetProcesses())
                {
                    // Only processes with a main window count. The name test is a case-insensitive
                    // substring match, so an entry assembly named App also matches MyApp2.
                    if (process.MainWindowHandle != IntPtr.Zero && process.Id != currentProcess.Id && process.ProcessName.ToUpper().Contains(assemblyName.Name.ToUpper()))
                    {
                        processes.Add(process);
                    }
                }
            }

            return processes;
        }

        /// <summary>
        /// Clean cache folders.
        /// </summary>
        /// <param name="directory">Path</param>
        /// <param name="includeSubDirectories">true if you want sub-folder gets cleaned</param>
        // ReSharper disable once UnusedMember.Global
        public static void Clean(this DirectoryInfo directory, bool includeSubDirectories = true)
        {
            // Clean Directory
            directory.GetFiles().ToList().ForEach(delegate(FileInfo file) { file.Delete(); });

            // Files go before subdirectories and the directory itself is kept. A file that cannot
            // be deleted throws and stops the rest. When true, each subdirectory is removed
            // recursively with its contents.
            if(includeSubDirectories)
            {
                // Clean Sub-Directories
                directory.GetDirectories().ToList().ForEach(delegate(DirectoryInfo dir) { dir.Delete(true); });
            }
        }
    }
}
