/*
 * Carries the runtime context handed between parts of the program: a plugin name, a form index and
 * a database connection object, all set through the constructor, plus database name, user,
 * password, server, numeric type and ERP user number, which are filled only through their setters.
 * Every member is a plain get/set over a private field with no checks. Because the class is a
 * reference type, a change made through one holder is seen by every other holder of the same
 * instance.
 */
using _DatabaseFactory; 
using UILibrary; 

namespace ErpKernel
{
    /// <summary>
    /// 运行环境上下文传递
    /// </summary>
    public class TranContext
    {
        /// <summary>
        /// Starts as an empty string, but the constructor overwrites it with whatever is passed,
        /// null included.
        /// </summary>
        private string _CurrentPluginName = "";        //插件名
        private string m_strFormIndex;

        private string m_DatabaseName;
        private string m_DatabaseUser;
        private string m_DatabasePassword;
        private string m_DatabaseServer;
        private int m_DatabseType;
        private string m_ErpUserNo;
        private IDataBase m_IDataBase;
        
        /// <summary>
        /// Only these three values are set here; the database name, user, password, server and ERP
        /// user number stay null and DatabseType stays 0 until assigned through their properties.
        /// </summary>
        public TranContext( string CurrentPluginName, string strIndex ,IDataBase pIDatabase)
        {
            _CurrentPluginName = CurrentPluginName;
            m_strFormIndex = strIndex;
            m_IDataBase = pIDatabase;
           
        }
        //数据库连接
        public IDataBase CurrentIDatabase
        {
            get { return m_IDataBase; }
            set { m_IDataBase = value; }

        }
  
        public string CurrentPluginName
        {
            get { return _CurrentPluginName ; }
            set { _CurrentPluginName = value; }
        }

        public string FormIndex
        {
            get { return m_strFormIndex; }
            set { m_strFormIndex = value; }
        }
        
        public string DatabaseName
        {
            get { return m_DatabaseName; }
            set { m_DatabaseName = value; }
        }

        public string DatabaseUser
        {
            get { return m_DatabaseUser; }
            set { m_DatabaseUser = value; }
        }
        
        public string DatabasePassword
        {
            get { return m_DatabasePassword; }
            set { m_DatabasePassword = value; }
        }

        public string DatabaseServer
        {
            get { return m_DatabaseServer; }
            set { m_DatabaseServer = value; }
        }

        /// <summary>
        /// Stored as a plain int with no range check, so any integer is accepted.
        /// </summary>
        public int DatabseType
        {
            get { return m_DatabseType; }
            set { m_DatabseType = value; }
        }

        public string ErpUserNo
        {
            get { return m_ErpUserNo; }
            set { m_ErpUserNo = value; }
        }
       
    }
}
