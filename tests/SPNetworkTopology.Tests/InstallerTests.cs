/*
 * Tests the setup custom action against the current user's registry and Host.Folder. Install first
 * creates the add-in key, as the installer's registry table would, then runs the action, which
 * writes a Manifest value and fills the state table. Uninstall and Rollback get a null targetDir,
 * so they must work from that state alone. Utility's stencil file must exist before and after
 * removal.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace SPNetworkTopology.Tests
{
    public class InstallerTests
    {
        const string AddInKey = @"Software\Microsoft\Visio\Addins\SharePointNetworkTopology";

        static CustomAction.CustomAction CustomAction(string targetDir)
        {
            CustomAction.CustomAction customAction = new CustomAction.CustomAction { Context = new InstallContext() };
            customAction.Context.Parameters["targetDir"] = targetDir;
            // The action turns the "1" into boolean true in its saved state.
            customAction.Context.Parameters["allUsers"] = "1";
            return customAction;
        }

        /// <summary>What the installer does: its registry table makes the add-in's key, then the custom action runs.</summary>
        internal static void Install(string targetDir, IDictionary state)
        {
            // CreateSubKey opens the key or creates it; the returned handle is closed at once.
            Registry.CurrentUser.CreateSubKey(AddInKey).Close();
            CustomAction(targetDir).Install(state);
        }

        static object Manifest()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AddInKey))
                return key.GetValue("Manifest");
        }

        [Fact]
        public void InstallRecordsTheManifestThatUtilityReadsAndUninstallOrRollbackRemovesIt()
        {
            string targetDir = Host.Folder + Path.DirectorySeparatorChar;
            // Both removal paths run, each starting from fresh state on the same key.
            foreach (bool rollback in new[] { false, true })
            {
                Hashtable state = new Hashtable();
                Install(targetDir, state);
                // The manifest is the target directory plus the .vsto file name and a "|vstolocal"
                // suffix.
                Assert.Equal(targetDir + "SPNetworkTopology.vsto|vstolocal", Manifest());
                Assert.Equal(true, state["allUsers"]);
                Assert.True(File.Exists(new Utility().StencilName));

                if (rollback)
                    CustomAction(null).Rollback(state);
                else
                    CustomAction(null).Uninstall(state);
                // GetValue returns null for an absent value, so the value is gone while the key
                // itself stays until it is deleted below.
                Assert.Null(Manifest());
                Assert.True(File.Exists(new Utility().StencilName));
            }
            Registry.CurrentUser.DeleteSubKeyTree(AddInKey);
            Assert.True(File.Exists(new Utility().StencilName));
        }

        [Fact]
        public void InstallWithoutTargetDirThrowsAndLeavesTheManifestAlone()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddInKey))
                key.SetValue("Manifest", "existing");
            Hashtable state = new Hashtable();

            // Without a targetDir, Install throws before writing any state. Rollback and Uninstall
            // with that empty state must leave the existing Manifest value untouched.
            Assert.Throws<InstallException>(() => CustomAction(null).Install(state));
            Assert.Empty(state);
            CustomAction(null).Rollback(state);
            CustomAction(null).Uninstall(state);
            Assert.Equal("existing", Manifest());
        }
    }
}
