// Does Windows Installer's part for the custom action, and no more:
//   install TARGETDIR [ALLUSERS]   creates the add-in's key as the installer's registry table would,
//                                  then runs CustomAction.Install (Rollback when it fails)
//   uninstall                      runs CustomAction.Uninstall with the state Install saved
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

namespace Setup
{
    static class Program
    {
        const string AddInKey = @"Software\Microsoft\Visio\Addins\SharePointNetworkTopology";

        static int Main(string[] args)
        {
            // Install and uninstall share this file beside the executable, so Uninstall gets the
            // table that Install filled when both run from the same folder.
            string stateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomAction.InstallState");
            CustomAction.CustomAction customAction = new CustomAction.CustomAction { Context = new InstallContext() };
            int exitCode = 0;
            if (args.Length >= 2 && args[0] == "install")
            {
                // The key exists before Install runs; only the handle is closed, and the key
                // stays.
                Registry.CurrentUser.CreateSubKey(AddInKey).Close();
                customAction.Context.Parameters["targetDir"] = args[1];
                // An omitted ALLUSERS is passed as an empty string.
                customAction.Context.Parameters["allUsers"] = args.Length > 2 ? args[2] : "";
                Hashtable state = new Hashtable();
                try
                {
                    customAction.Install(state);
                    // The state is written only after Install returns. Only an InstallException
                    // leads to Rollback; any other exception leaves Main unhandled.
                    using (Stream stream = File.Create(stateFile))
                        new BinaryFormatter().Serialize(stream, state);
                }
                catch (InstallException ex)
                {
                    // Rollback gets the same table, holding whatever Install stored before it
                    // failed.
                    customAction.Rollback(state);
                    Console.Error.WriteLine("Install failed, rolled back: " + ex.Message);
                    exitCode = 1;
                }
            }
            else if (args.Length == 1 && args[0] == "uninstall")
            {
                Hashtable state = new Hashtable();
                // Without a saved state file, Uninstall gets an empty table.
                if (File.Exists(stateFile))
                    using (Stream stream = File.OpenRead(stateFile))
                        state = (Hashtable)new BinaryFormatter().Deserialize(stream);
                customAction.Uninstall(state);
            }
            else
            {
                Console.Error.WriteLine("usage: Setup.exe install TARGETDIR [ALLUSERS] | uninstall");
                // Exit codes: 0 done, 1 install rolled back, 2 wrong arguments.
                return 2;
            }

            RegistryKey key = Registry.CurrentUser.OpenSubKey(AddInKey);
            // Shows the Manifest value left in the key, or (none) when the key or the value is
            // missing.
            Console.WriteLine("Manifest: " + ((key == null ? null : key.GetValue("Manifest")) ?? "(none)"));
            return exitCode;
        }
    }
}
