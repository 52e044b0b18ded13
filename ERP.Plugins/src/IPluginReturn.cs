/*
 * Result of a plugin call: success and data-changed flags plus three strings.
 */
namespace ERP.Plugins
{
    public class IPluginReturn
    {
        public bool ResultOK { get; set; }
        public bool ResultDataChanged { get; set; }
        public string ResultString1 { get; set; }
        public string ResultString2 { get; set; }
        public string ResultString3 { get; set; }
    }
}
