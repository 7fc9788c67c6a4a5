/*
 * Reports the version, full name, simple name and processor architecture of the assembly that
 * contains this class. Each value is read through Name, which calls GetName again on every access.
 * If Name is null, the getters fall back to version 1.0, an empty string or
 * ProcessorArchitecture.None.
 */
using System.Reflection;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    [ComVisible(false)]
    public static class VPAssemblyHelper
    {
        private static Assembly Executing
        {
            // Returns the assembly holding this code, not the assembly of whoever calls these
            // properties.
            get { return Assembly.GetExecutingAssembly(); }
        }

        private static AssemblyName Name
        {
            get
            {
                if (Executing != null)
                {
                    return Executing.GetName();
                }
                return null;
            }
        }

        public static System.Version AssemblyVersion
        {
            get
            {
                if (Name == null)
                {
                    return new System.Version(1, 0);
                }
                return Name.Version;
            }
        }

        public static string AssemblyFullName
        {
            get
            {
                if (Name == null)
                {
                    return string.Empty;
                }
                return Name.FullName;
            }
        }

        public static string AssemblyName
        {
            get
            {
                if (Name == null)
                {
                    return string.Empty;
                }
                return Name.Name;
            }
        }

        public static ProcessorArchitecture AssemblyProcessorArchitecture
        {
            get
            {
                if (Name == null)
                {
                    return ProcessorArchitecture.None;
                }
                return Name.ProcessorArchitecture;
            }
        }
    }
}
