using System;
using System.IO;
using ASAM.XIL.Interfaces.Framework;

namespace Framework.Tests
{
    /// <summary>
    /// The sample configuration of examples/config, copied beside the tests.
    /// </summary>
    internal static class Sample
    {
        public static string Folder => Path.Combine(AppContext.BaseDirectory, "config");

        public static string ConfigPath => Path.Combine(Folder, "FrameworkConfiguration.xml");

        /// <summary>
        /// A framework loaded with the sample configuration and initialised.
        /// </summary>
        public static IFramework InitFramework()
        {
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            framework.Init(framework.LoadConfiguration(ConfigPath));
            return framework;
        }

        /// <summary>
        /// A new empty folder under the temp folder.
        /// </summary>
        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FrameworkTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
