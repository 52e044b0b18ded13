using System.Collections.ObjectModel;

namespace ERP.Plugins
{
    /// <summary>
    /// The plugins that the kernel's configuration section names, in the order they were loaded.
    /// </summary>
    public class PluginCollection : Collection<IPlugin>
    {
    }
}
