namespace ERP.Plugins
{
    /// <summary>
    /// The fromWhere values a plugin call passes: sSelectMode opens a picker as a selection dialog.
    /// </summary>
    public enum PluginTypePara
    {
        sSelectMode = 1
    }
}
