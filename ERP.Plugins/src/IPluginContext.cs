/*
 * Carries the state shared with each plugin: the database object, the GlobalFunction helper, user
 * and company details, TransString values, and host callbacks for running other plugins, checking
 * rights and reading or writing config values. MessageBoxEx shows a message by asking the host to
 * run a plugin rather than opening a dialog itself.
 */
using _DatabaseFactory;
using System.Windows.Forms;

namespace ERP.Plugins
{
    public class IPluginContext
    {
        /// <summary>
        /// Lets a plugin ask the host to run another plugin by name and form index, with up to
        /// eight optional string arguments T1 to T8; the reply comes back as an IPluginReturn.
        /// </summary>
        public delegate IPluginReturn ExecutePluginCallBak(string pluginName, string formIndex, int fromWhere = 0, string T1 = "", string T2 = "", string T3 = "", string T4 = "", string T5 = "", string T6 = "", string T7 = "", string T8 = "");

        public delegate bool GetUserQuanXianCallback(string strClass, string CheckType, bool bShowMsg = true);

        public delegate string GetConfigValueCallback(string strName);

        public delegate void SetConfigStringCallback(string strName, string strValue);

        public bool IsAccessDatabase;

        public int SystemClass;

        public bool IsUsbKey;

        public bool IsRegister;

        public string CompanyName;

        public string CompanyAddress;

        public string CurrentPluginName;

        public string FormIndex;

        public string DatabaseName;

        public string ErpUserID;

        public string ErpUserPassword;

        public int IsRegiserOK;

        public ExecutePluginCallBak evExcutePluginEx;

        public GetUserQuanXianCallback evGetUserQuanXian;

        public int FromWhere;

        public SetConfigStringCallback SetConfigString;

        public GetConfigValueCallback GetConfigValue;

        public string TransString1;

        public string TransString2;

        public string TransString3;

        public string TransString4;

        public string TransString5;

        public string TransString6;

        public string TransString7;

        public string TransString8;

        #region 属性
        /// <summary>
        /// 数据库操作
        /// </summary>

        public IDataBase m_IDataBase { get; set; }


        //信息对话框
        public DialogResult MessageBoxEx(string strMsg, string strTitle = "", string strButtonNumber = "0")
        {
            // With no callback set there is no host to show the box, so the answer is No.
            if (this.evExcutePluginEx == null)
            {
                return DialogResult.No;
            }
            // The message, title and button code go in as T1 to T3 with fromWhere 1. ResultOK maps
            // to Yes; anything else maps to No.
            IPluginReturn ret = evExcutePluginEx("CmsPlugin", "MSGBOX", 1, strMsg, strTitle, strButtonNumber, "", "", "", "", "");
            if (ret.ResultOK)
            {
                return DialogResult.Yes;
            }

            return DialogResult.No;
        }


        /// <summary>
        /// 只是一个方法类,暂时对对象的属性不操作.
        /// </summary>
        public GlobalFunction m_pGlobalFuntions { get; set; }
        #endregion
    }
}
