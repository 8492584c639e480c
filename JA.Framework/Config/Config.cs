/*
 * Load fills Config from the subclass's GetConfiguration; until Load runs or a subclass sets it,
 * Config stays null. Saving is left to subclasses.
 */
namespace JA.Framework.Config
{
    /// <summary>The application's stored configuration.</summary>
    public interface IConfiguration { }

    public abstract class AbstractConfigurationController
    {
        public IConfiguration Config { get; protected set; }

        /// <summary>Reads the configuration into Config.</summary>
        public void Load()
        {
            Config = GetConfiguration();
        }

        protected abstract IConfiguration GetConfiguration();

        public abstract void Save();
    }
}
