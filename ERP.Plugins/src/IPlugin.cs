namespace ERP.Plugins
{
    /// <summary>
    /// A plugin that the kernel loads through PluginSectionHandler and calls by Name; PerformAction
    /// opens what context.FormIndex names.
    /// </summary>
    public interface IPlugin
    {
        string Name { get; }

        IPluginReturn PerformAction(IPluginContext context);
    }
}
