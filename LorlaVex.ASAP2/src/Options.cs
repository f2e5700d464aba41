/*
 * Holds process-wide settings and the usage text. Program's switch handlers fill the settings, and
 * Main and the generation steps read them. Fields not given a value stay null, while Asap1bCcp
 * starts empty and AddressUpdate starts at None, so leaving out those switches turns the features
 * off.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace LorlaVex.ASAP2
{
    static class Options
    {
        public static string LogfilePath;
        public static string MotoTuneDllPath;
        public static string OutputPath;
        public static string Asap1bCcp = string.Empty;
        public static AddressUpdateType AddressUpdate = AddressUpdateType.None;
        /// <summary>
        /// Defaults to the executing assembly's path with its extension changed to .xslt, so
        /// gen.exe in a folder gives gen.xslt in the same folder. -t overwrites it.
        /// </summary>
        public static string XslTransformPath = Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, ".xslt");
        
        public static string Help
        {
            get
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                FileVersionInfo ver = FileVersionInfo.GetVersionInfo(asm.Location);
                // Taken from the file name in the version info, so the help shows the executable's
                // actual file name.
                string command = Path.GetFileName(ver.FileName);

                // {1} is always filled with an empty string and {2} with the file version.
                return string.Format(@"{0} {1}- ASAM MCD 2MC / ASAP2 Interface Specification Generator
    Version: {2}

usage:
{0} -m <xmlfile> -o <asap2file> [-u <update>] [-t <xsltfile>] 
    [-l <xmlfile>] [-asap1b <xmlfile>] [-help]

where:
-m <xmlfile>    The path to the MotoTuneDLL.xml vardec description
-o <asap2file>  The name of the output ASAP2 file     
-u <update>     Describes the address update method and can be either None or 
                VirtualCalSpace
-t <xsltfile>   The name of the ASAP2 transform file. Defaults to the location
                where this executable is installed.
-l <xmlfile>    The name of a log file produced as a result of the ASAP2 file
                generation.  Defaults to <asap2file>.log
-asap1b <file>  The path to an optional xml file describing the contents of the
                IF_DATA ASAP1B_CCP section of the ASAP2 file.
-help           Displays this help message
", command, string.Empty, ver.FileVersion);
            }
        }
    }
}
