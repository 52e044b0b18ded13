/*
 * Builds a plugin collection from a configuration section: each child element's type attribute
 * names a class, which is created with its parameterless constructor, cast to IPlugin and added,
 * so the returned collection keeps element order.
 */
using System;
using System.Configuration;
using System.Xml;
using ERP.Plugins;

namespace ErpKernel
{
    /// <summary>
    /// 插件机制-句柄
    /// </summary>
    public class PluginSectionHandler : IConfigurationSectionHandler
    {
        public PluginSectionHandler()
        {
        }

        public object Create(object parent, object configContext, XmlNode section)
        {
            ERP.Plugins.PluginCollection plugins = new ERP.Plugins.PluginCollection();

            foreach ( XmlNode childNode in section.ChildNodes )
            {
                // A missing type attribute, an unresolvable type name, no usable constructor or a
                // class that is not an IPlugin throws inside this block, and that node is skipped.
                try
                {
                    // Text and comment nodes have null Attributes, so they are ignored.
                    if ( childNode.Attributes != null )
                    {
                        string pluginType = childNode.Attributes["type"].Value;
                        object pluginObject = Activator.CreateInstance( Type.GetType( pluginType ) );
                        IPlugin plugin = (IPlugin)pluginObject;
                        plugins.Add( plugin );
                    }
                }
                catch { }                               
            }

            //返回类别集合
            return plugins;
        }
    }

}
