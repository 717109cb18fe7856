using System.ComponentModel;
using Microsoft.Practices.RecipeFramework;

namespace Garrinia.Guidance.DataAccessInstaller {
    /// <summary>
    /// The installer class for the package.
    /// </summary>
    [ToolboxItem(false)]
    [RunInstaller(true)]
    public class InstallerClass : ManifestInstaller {
        /// <summary>
        /// Public parameterless constructor lets installer tooling create this class;
        /// ManifestInstaller supplies all behaviour.
        /// </summary>
        public InstallerClass() {
        }
    }
}
