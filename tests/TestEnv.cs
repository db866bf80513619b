using System.Configuration;
using GALVEFEN.RDP.Properties;

namespace GALVEFEN.RDP.Tests
{
    /// <summary>
    /// The test host does not read this assembly's .config, so the program's connection-string
    /// settings are taken from it here (the stand-in SQL Server that the README's test command
    /// starts).
    /// </summary>
    public static class TestEnv
    {
        static TestEnv()
        {
            ExeConfigurationFileMap Map = new ExeConfigurationFileMap { ExeConfigFilename = typeof(TestEnv).Assembly.Location + ".config" };
            Configuration Config = ConfigurationManager.OpenMappedExeConfiguration(Map, ConfigurationUserLevel.None);
            foreach (ConnectionStringSettings Conn in Config.ConnectionStrings.ConnectionStrings)
            {
                if (Conn.Name.StartsWith("GALVEFEN.RDP.Properties.Settings."))
                    Settings.Default[Conn.Name.Substring("GALVEFEN.RDP.Properties.Settings.".Length)] = Conn.ConnectionString;
            }
        }

        public static void UseDatabases()
        {
        }
    }
}
