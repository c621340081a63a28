// Stand-in for the J2 host's plug-in library: what a plug-in reads of its own assembly.
using System;
using System.IO;
using System.Reflection;

namespace J2BasePI.App_Library
{
    public static class AssemblyExtensions
    {
        public static DateTime LastWriteTime(this Assembly assembly)
        {
            return File.GetLastWriteTime(assembly.Location);
        }

        public static Version AssemblyVersion(this Assembly assembly)
        {
            return assembly.GetName().Version;
        }
    }
}
