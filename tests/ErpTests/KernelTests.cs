/*
 * Tests the kernel's MainFrame through xUnit tests that share an ErpFixture, each asking the
 * fixture for a MainFrame. The tests fill the login dialog's controls and click OK, route plugin
 * calls by name through the frame's context, and check rights against menu and detail rows in the
 * database. They also open menu entries by simulating tree double-clicks and check the schema
 * after an upgrade. Database edits go through the frame's own IDataBase, so later assertions read
 * the same rows the frame reads.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ErpKernel;
using ERP.Plugins;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// Placing the class in the "erp" collection means xUnit does not run these tests in parallel
    /// with the other classes in that collection that share the fixture.
    /// </summary>
    [Collection("erp")]
    public class KernelTests
    {
        private readonly ErpFixture m_fixture;

        public KernelTests(ErpFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Keeps the context and three of its fields as PerformAction received them, so the test
        /// can compare them with what it passed to the kernel. It always answers ResultOK with
        /// ResultString1 "done".
        /// </summary>
        private class RecordingPlugin : IPlugin
        {
            public IPluginContext Context;
            public string FormIndex, T1, T8;

            public string Name { get { return "RecordingPlugin"; } }

            public IPluginReturn PerformAction(IPluginContext context)
            {
                Context = context;
                FormIndex = context.FormIndex;
                T1 = context.TransString1;
                T8 = context.TransString8;
                return new IPluginReturn { ResultOK = true, ResultString1 = "done" };
            }
        }

        /// <summary>
        /// Shows the form so its controls exist, fills user and password by control name, and
        /// clicks OK. For example, admin/123 yields "admin", and a refused login yields "refused:"
        /// followed by the message label's text.
        /// </summary>
        private static string Login(MainFrame frame, string strUser, string strPassword)
        {
            LoginForm form = new LoginForm(frame, 23, 5);
            form.Show();
            form.Controls.Find("textUser", true)[0].Text = strUser;
            form.Controls.Find("textPassword", true)[0].Text = strPassword;
            ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
            // The test reads IsDisposed as the outcome: a form that closed itself after OK took
            // the login, and one still alive carries the refusal text in labelMessage.
            string result = form.IsDisposed ? form.m_strUseID : "refused:" + form.Controls.Find("labelMessage", true)[0].Text;
            // Disposing a form that is already closed is harmless, so this line runs on both
            // paths.
            form.Dispose();
            return result;
        }

        [Fact]
        public void LoginAcceptsTheRightPasswordOnly()
        {
            MainFrame frame = m_fixture.NewMainFrame();
            Assert.Equal("admin", Login(frame, "admin", "123"));
            Assert.StartsWith("refused:", Login(frame, "admin", "wrong"));
            // Empty credentials must be refused just like a wrong password.
            Assert.StartsWith("refused:", Login(frame, "", ""));
        }

        [Fact]
        public void ExecutePluginRoutesToTheNamedPlugin()
        {
            MainFrame frame = m_fixture.NewMainFrame();
            RecordingPlugin plugin = new RecordingPlugin();
            frame.m_plugins.Add(plugin);

            // After the name, form index and 0, the eight strings fill TransString1 through
            // TransString8 in order, so "P001" lands in TransString1 and "T8" in TransString8.
            IPluginReturn ret = frame.m_context.evExcutePluginEx("RecordingPlugin", "PURI09_QUERY", 0, "P001", "", "", "", "", "", "", "T8");

            Assert.True(ret.ResultOK);
            Assert.Same(frame.m_context, plugin.Context);
            Assert.Equal("PURI09_QUERY", plugin.FormIndex);
            Assert.Equal("P001", plugin.T1);
            Assert.Equal("T8", plugin.T8);
            // An unknown plugin name must come back with ResultOK false rather than throw.
            Assert.False(frame.ExecutePlugin("NoSuchPlugin", "X").ResultOK);
        }

        [Fact]
        public void RightsComeFromTheMenuRowAndTheDetailRow()
        {
            MainFrame frame = m_fixture.NewMainFrame();
            Assert.True(frame.GetClassQuanXian("INVI99", "VIEW", false));
            Assert.True(frame.GetClassQuanXian("", "QADMIN"));

            // Setting MF005 to 0 on admin's INVI01 MODIFY detail row (MF003=1) is enough to
            // withdraw that right.
            frame.m_context.m_IDataBase.ExecuteNonquery("update ADMI02 set MF005=0 where MF001='admin' AND MF002='INVI01' AND MF003=1 AND MF004='MODIFY'");
            Assert.False(frame.GetClassQuanXian("INVI01", "MODIFY", false));
            frame.m_context.m_IDataBase.ExecuteNonquery("delete from ADMI02 where MF001='admin' AND MF002='INVI01' AND MF003=1 AND MF004='VIEW'");
            // With the VIEW detail row deleted, the test expects ADMI00 to hold MJ004 "1" for
            // VIEW. The next line then still sees VIEW granted.
            Assert.Equal("1", frame.m_context.m_IDataBase.GetDataSet("select MJ004 from ADMI00 where MJ002='VIEW'").Tables[0].Rows[0][0].ToString());
            Assert.True(frame.GetClassQuanXian("INVI01", "VIEW", false));
            frame.m_context.m_IDataBase.ExecuteNonquery("update ADMI02 set MF005=0 where MF001='admin' AND MF002='INVI99' AND MF003=0");
            Assert.False(frame.GetClassQuanXian("INVI99", "VIEW", false));
        }

        [Fact]
        public void MenuEntriesWithoutContentOpenUnderTheirCode()
        {
            MainFrame frame = m_fixture.NewMainFrame();
            TreeView tree = DialogDriver.Field<TreeView>(frame, "treeMenu");
            string[] opened = new string[1];
            // The handler given to DialogDriver.On records the caption of the form it sees and
            // closes that form, so a modal form cannot block the loop.
            DialogDriver.On<Form>(f => { opened[0] = f.Text; f.Close(); });
            foreach (string strCode in new string[] { "CMSI04", "ACTI03" })
            {
                // Menu codes are searched only among second-level nodes, and Single fails if a
                // code is missing or appears twice.
                TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).Single(n => n.Text == strCode);
                DialogDriver.Call(frame, "treeMenu_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            }
            // The recorded caption ends as INVI14 for the CMSI04 entry, while the ACTI03 entry
            // leaves a visible form of its own code open.
            Assert.Equal("INVI14", opened[0]);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "ACTI03" && f.Visible);
            // No group may hold a child whose text repeats the group's own text.
            Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), g => g.Nodes.Cast<TreeNode>().Any(n => n.Text == g.Text));
        }

        [Fact]
        public void UpgradeBringsTheDatabaseToVersionTwo()
        {
            MainFrame frame = m_fixture.NewMainFrame();
            // After the upgrade, SystemInfo's VERSION row must read "2", and each listed table
            // must answer a select of the named column.
            frame.UpdateDatabase();
            DataSet ds = frame.m_context.m_IDataBase.GetDataSet("select S_0001 from SystemInfo where S_CLASS='VERSION'");
            Assert.Equal("2", ds.Tables[0].Rows[0][0].ToString());
            Assert.NotNull(frame.m_context.m_IDataBase.GetDataSet("select MN001 from INVI17"));
            Assert.NotNull(frame.m_context.m_IDataBase.GetDataSet("select MI001 from ACTI08"));
            Assert.NotNull(frame.m_context.m_IDataBase.GetDataSet("select IB008 from INVI94"));
        }
    }
}
