/*
 * Checks that installing writes one line for the package assembly into the recipe framework's
 * registration file, even when Install is called twice, and that uninstalling removes that line.
 * The registration file is shared, so this depends on test parallelization being off.
 */
using System.Collections;
using System.IO;
using Garrinia.Guidance.DataAccessInstaller;
using Microsoft.Practices.RecipeFramework;
using Xunit;

namespace Backend.Tests
{
    public class InstallerTests
    {
        static bool Registered(InstallerClass installer)
        {
            // A registration line is the package name, "=", and the installer assembly's location;
            // the file must exist and hold that exact line.
            string record = "Garrinia.Guidance.DataAccessInstaller=" + installer.GetType().Assembly.Location;
            return File.Exists(ManifestInstaller.RegistrationFile)
                && System.Array.IndexOf(File.ReadAllLines(ManifestInstaller.RegistrationFile), record) >= 0;
        }

        [Fact]
        public void InstallRecordsThePackageAndUninstallRemovesIt()
        {
            InstallerClass installer = new InstallerClass();
            Hashtable state = new Hashtable();

            installer.Install(state);
            // The repeated Install must not add a second line, which the Single assert on the
            // package prefix checks.
            installer.Install(state);
            Assert.True(Registered(installer));
            Assert.Single(File.ReadAllLines(ManifestInstaller.RegistrationFile), line => line.StartsWith("Garrinia.Guidance.DataAccessInstaller="));

            installer.Uninstall(state);
            Assert.False(Registered(installer));
        }
    }
}
