using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
namespace SPNetworkTopology
{
    /// <summary>
    /// Resolves file paths for the add-in from the location recorded when it was registered with
    /// Visio for the current user.
    /// </summary>
    class Utility
    {
        private string AddInName = "SharePointNetworkTopology";
        
        public string ConfigFilePath
        {
            get
            {
                // Points at the add-in assembly inside the install folder.
                return AppPath() + "\\SPNetworkTopology.dll";
            }
        }

        public string StencilName
        {
            get
            {
                return AppPath() + "\\Visio Templates\\SharePoint Topology.vss";
            }
        }

        private string AppPath()
        {
            // Only the current user's hive is read, so a machine-wide registration is not found
            // here; the add-in's own folder is used then.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(string.Format(@"Software\Microsoft\Visio\Addins\{0}", AddInName));
            // If the key or its Manifest value is missing the path stays that of the add-in's
            // own assembly.
            string path = new Uri(typeof(Utility).Assembly.CodeBase).LocalPath;
            if (rk != null)
            {
                path = rk.GetValue("Manifest", path).ToString();
                rk.Close();
            }

            // The manifest value may carry a suffix after '|'; only the part before it is taken as
            // the file path, and its folder is used.
            string _curComPath = path.Contains("|")
                            ? Path.GetDirectoryName(path.Remove(path.IndexOf('|')))
                     : Path.GetDirectoryName(path);

            // A trailing separator is ensured here, so callers that add another "\\" end up with a
            // doubled separator, which Windows accepts.
            if (!_curComPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                _curComPath += Path.DirectorySeparatorChar;
           
            // Strips a "file:\" prefix that a URI-style manifest path leaves behind after the
            // folder is extracted.
            _curComPath = _curComPath.Contains("file:\\")  ? _curComPath.Replace("file:\\", "") : _curComPath;

            return _curComPath;
        }
    }
}
