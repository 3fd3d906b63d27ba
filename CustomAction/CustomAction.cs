using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Security.Policy;
using System.Security;
using Microsoft.Win32;

namespace CustomAction
{
    /// <summary>
    /// Registers the manifest of the Visio add-in for the current user and removes it again on rollback or uninstall.
    /// </summary>
    [RunInstaller(true)]
    public class CustomAction : Installer
    {
        private RegistryKey manifestRegistryKey;

        private IContainer components;

        private string AddInName = "SharePointNetworkTopology";
        private string VSTOName = "SPNetworkTopology";

        public CustomAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Installer class override.
        /// </summary>
        /// <param name="stateSaver">A dictionary used to save information needed to perform a commit, rollback, or uninstall operation.</param>
        public override void Install(IDictionary stateSaver)
        {
            // Call the base class method.
            base.Install(stateSaver);

            // Read the setup parameters.
            string allUsersProperty = this.Context.Parameters["allUsers"];
            // This method throws before touching the registry or stateSaver when targetDir is
            // missing, so Rollback and Uninstall later find no "allUsers" entry.
            string targetDir = this.Context.Parameters["targetDir"];

            // The targetDir cannot be null or empty.
            if (string.IsNullOrEmpty(targetDir))
            {
                throw new InstallException("Cannot set the security policy. The specified target directory is not valid.");
            }

            if (stateSaver == null)
            {
                throw new ArgumentNullException("stateSaver");
            }

            try
            {

                bool allUsers = false;

                // Check whether the setup is per-user or all users.
                if (string.Equals(allUsersProperty, "1"))
                {
                    allUsers = true;
                }
                else
                {
                    allUsers = false;
                }


                // A registry failure is passed on, so Install fails and records no "allUsers".
                // Only HKEY_CURRENT_USER is written, whatever the all-users choice.
                manifestRegistryKey =
                    Registry.CurrentUser.OpenSubKey(
                        string.Format( @"Software\Microsoft\Visio\Addins\{0}",
                                        AddInName), true);
                // OpenSubKey does not create the key. If the add-in key is absent under the
                // current user, the manifest is silently not written.
                if (manifestRegistryKey != null)
                {
                    // targetDir is joined with no separator, so it must already end with a
                    // backslash. With targetDir "C:\App\" the value is
                    // "C:\App\SPNetworkTopology.vsto|vstolocal".
                    manifestRegistryKey.SetValue("Manifest",
                                  targetDir + string.Format("{0}.vsto|vstolocal", VSTOName),
                                  RegistryValueKind.String);
                    manifestRegistryKey.Close();
                }

                // This entry is written only after the registry step. Rollback and Uninstall treat
                // its absence as "nothing to undo", so moving it would change when they act.
                stateSaver.Add("allUsers", allUsers);
            }
            catch (Exception ex)
            {
                throw new InstallException("Cannot set the security policy.", ex);
            }
        }

        /// <summary>
        /// Installer class override.
        /// </summary>
        /// <param name="savedState">An <see cref="T:System.Collections.IDictionary" /> that contains the state of the computer after the installation was complete.</param>
        public override void Rollback(System.Collections.IDictionary savedState)
        {

            // Call the base class method.
            base.Rollback(savedState);
            // Returning here makes rollback and uninstall do nothing when Install never reached
            // the point of saving "allUsers", for example when it threw first. The manifest value
            // is then left as it is.
            if (savedState == null || savedState["allUsers"] == null)
            {
                return;
            }

            try
            {

                // Retrieve the saved state.
                bool allUsers = (bool)savedState["allUsers"];

                manifestRegistryKey =
                    Registry.CurrentUser.OpenSubKey(
                        string.Format(@"Software\Microsoft\Visio\Addins\{0}",
                                        AddInName), true);
                if (manifestRegistryKey != null)
                {
                    // Passing false means a missing "Manifest" value is not an error, so repeated
                    // rollback or uninstall still succeeds.
                    manifestRegistryKey.DeleteValue("Manifest", false);
                    manifestRegistryKey.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InstallException("Cannot remove the security policy.", ex);
            }
        }

        /// <summary>
        /// Installer class override.
        /// </summary>
        /// <param name="savedState">An <see cref="T:System.Collections.IDictionary" /> that contains the state of the computer after the installation was complete.</param>
        public override void Uninstall(IDictionary savedState)
        {
            // Call the base class method.
            base.Uninstall(savedState);
            // Same guard as in Rollback: without a saved "allUsers" entry, uninstall leaves the
            // registry unchanged.
            if (savedState == null || savedState["allUsers"] == null)
            {
                return;
            }

            try
            {
                // Retrieve the saved state.
                bool allUsers = (bool)savedState["allUsers"];

                manifestRegistryKey =
                    Registry.CurrentUser.OpenSubKey(
                        string.Format(@"Software\Microsoft\Visio\Addins\{0}",
                                        AddInName), true);
                if (manifestRegistryKey != null)
                {
                    manifestRegistryKey.DeleteValue("Manifest", false);
                    manifestRegistryKey.Close();
                }
            
            }
            catch (Exception ex)
            {
                throw new InstallException("Cannot remove the security policy.", ex);
            }
        }

        /// <summary>
        /// Installer class override.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is created in InitializeComponent. It is disposed only on an explicit
            // dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
