/*
 * Checks the operator-rights window ADMI01 by ticking its tree of menu items and its detail grid
 * through reflection. After each step it asks MainFrame.GetClassQuanXian whether an operator holds
 * a right. The window comes from AdmPlugin's cached field with an operator row made current. Tree
 * nodes are found by Tag, box clicks are replayed as mouse-driven AfterCheck events, and detail
 * rights are set by the Tag of their second cell. Allowed swaps the frame's operator for a single
 * check and restores admin, so one frame can answer for several operators. Some tests also read
 * ADMI02 directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AdmPlugins;
using CmsPlugins;
using ERP.Plugins;
using ErpKernel;
using UILibrary.DataGridViewEx;
using Xunit;

namespace ErpTests
{
    [Collection("erp")]
    public class AdmTests
    {
        private readonly ErpFixture fixture;

        public AdmTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Opens ADMI01 from the main window with the operator strUser selected.
        /// </summary>
        private static ADMI01 Open(MainFrame frame, string strUser)
        {
            // The plugin keeps the window in m_frmAdmi01. The current cell moves to the row whose
            // first cell equals strUser, and First throws if no such operator is listed.
            frame.ExecutePlugin("AdmPlugin", "ADMI01");
            AdmPlugin plugin = frame.m_plugins.Cast<IPlugin>().OfType<AdmPlugin>().Single();
            ADMI01 form = DialogDriver.Field<ADMI01>(plugin, "m_frmAdmi01");
            DataGridViewEx users = DialogDriver.Field<DataGridViewEx>(form, "dataGridViewEx1");
            users.SetCurrentCell(users.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == strUser).Index, 0);
            return form;
        }

        private static TreeNode Node(ADMI01 form, string strMenu)
        {
            TreeView tree = DialogDriver.Field<TreeView>(form, "treeViewEx1");
            // Searches only the second level, the children of the first root's children, for a Tag
            // equal to strMenu.
            return tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => (string)n.Tag == strMenu);
        }

        /// <summary>
        /// A click on the node's check box, as the tree reports it.
        /// </summary>
        private static void ClickCheck(ADMI01 form, TreeNode node)
        {
            // The box is flipped before AfterCheck runs, and ByMouse presents the change as a user
            // click rather than a programmatic one.
            node.Checked = !node.Checked;
            DialogDriver.Call(form, "treeViewEx1_AfterCheck", node.TreeView, new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }

        private static void SetDetail(ADMI01 form, string strRight, bool bChecked)
        {
            DataGridViewEx grid = DialogDriver.Field<DataGridViewEx>(form, "dataGridViewEx2");
            // Only the first cell's value is set. The tests then move the tree selection, switch
            // operator or close the window before checking that the change was stored.
            grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Tag == strRight).Cells[0].Value = bChecked;
        }

        private static bool Allowed(MainFrame frame, string strUser, string strClass, string strType)
        {
            // The operator is swapped for this one check and set back to admin afterwards.
            frame.m_strErpUserID = strUser;
            bool bAllowed = frame.GetClassQuanXian(strClass, strType, false);
            frame.m_strErpUserID = "admin";
            return bAllowed;
        }

        [Fact]
        public void GrantedAndRevokedRightsAreWhatGetClassQuanXianAnswers()
        {
            MainFrame frame = fixture.NewMainFrame();
            // A plain operator T01 with no rights yet.
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T01', '测试员', '1', 0)");
            ADMI01 form = Open(frame, "T01");
            // checkBox1's OnClick is called directly to enter edit mode; without it a tick is
            // undone, as a later test shows.
            DialogDriver.Call(DialogDriver.Field<CheckBox>(form, "checkBox1"), "OnClick", EventArgs.Empty);
            TreeNode node = Node(form, "PURI14");
            Assert.False(Allowed(frame, "T01", "PURI14", "VIEW"));

            // Ticking the node grants VIEW only; ADD stays off.
            ClickCheck(form, node);
            Assert.True(Allowed(frame, "T01", "PURI14", "VIEW"));
            Assert.False(Allowed(frame, "T01", "PURI14", "ADD"));

            // The ADD detail is stored once another node is selected.
            SetDetail(form, "ADD", true);
            node.TreeView.SelectedNode = Node(form, "PURI07");
            Assert.True(Allowed(frame, "T01", "PURI14", "ADD"));
            Assert.True(Allowed(frame, "T01", "PURI14", "VIEW"));

            // Clearing both details and then closing the window stores that as well, so both
            // rights are gone.
            node.TreeView.SelectedNode = node;
            SetDetail(form, "ADD", false);
            SetDetail(form, "VIEW", false);
            form.Close();
            Assert.False(form.Visible);
            Assert.False(Allowed(frame, "T01", "PURI14", "ADD"));
            Assert.False(Allowed(frame, "T01", "PURI14", "VIEW"));

            // After reopening, the node is still ticked even though its VIEW detail was cleared.
            form = Open(frame, "T01");
            node = Node(form, "PURI14");
            Assert.True(node.Checked);
            node.TreeView.SelectedNode = node;
            SetDetail(form, "VIEW", true);
            node.TreeView.SelectedNode = Node(form, "PURI07");
            Assert.True(Allowed(frame, "T01", "PURI14", "VIEW"));
            // Unticking the node removes VIEW for T01 and leaves admin's own rights alone.
            ClickCheck(form, node);
            Assert.False(node.Checked);
            Assert.False(Allowed(frame, "T01", "PURI14", "VIEW"));
            Assert.True(Allowed(frame, "admin", "PURI14", "VIEW"));
        }

        [Fact]
        public void DetailEditsStayWithTheirOperatorWhenAnotherIsChosenOrTheListFiltered()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T01', '测试员', '1', 0)");
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T02', '复核员', '1', 0)");
            ADMI01 form = Open(frame, "T01");
            DialogDriver.Call(DialogDriver.Field<CheckBox>(form, "checkBox1"), "OnClick", EventArgs.Empty);
            TreeNode node = Node(form, "PURI14");
            ClickCheck(form, node);
            SetDetail(form, "ADD", true);
            // Switching to T02 stores T01's pending ADD under T01, not T02.
            form = Open(frame, "T02");
            Assert.True(Allowed(frame, "T01", "PURI14", "ADD"));
            Assert.False(Allowed(frame, "T02", "PURI14", "VIEW"));

            // T02 gets PURI14 with ADD; typing T01 into the filter box and moving the selection
            // still files that ADD under T02.
            ClickCheck(form, node);
            SetDetail(form, "ADD", true);
            DialogDriver.Field<TextBox>(form, "textBoxEx1").Text = "T01";
            node.TreeView.SelectedNode = Node(form, "PURI07");
            Assert.True(Allowed(frame, "T02", "PURI14", "ADD"));
            // After the filter T01 is current again, so this tick gives PURI07 VIEW to T01 only.
            ClickCheck(form, Node(form, "PURI07"));
            Assert.True(Allowed(frame, "T01", "PURI07", "VIEW"));
            Assert.False(Allowed(frame, "T02", "PURI07", "VIEW"));
        }

        [Fact]
        public void GroupCheckCascadesToItsItemsAndTheLastItemTicksTheGroup()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T01', '测试员', '1', 0)");
            ADMI01 form = Open(frame, "T01");
            DialogDriver.Call(DialogDriver.Field<CheckBox>(form, "checkBox1"), "OnClick", EventArgs.Empty);
            // Ticking ADMI01's group node grants VIEW on every item in the group.
            TreeNode item = Node(form, "ADMI01");
            ClickCheck(form, item.Parent);
            Assert.All(item.Parent.Nodes.Cast<TreeNode>(), n => Assert.True(Allowed(frame, "T01", (string)n.Tag, "VIEW")));
            // Unticking one item clears that item and also the group's own ADM right.
            ClickCheck(form, item);
            Assert.False(Allowed(frame, "T01", "ADMI01", "VIEW"));
            Assert.False(Allowed(frame, "T01", "ADM", "VIEW"));
            // Ticking it back, as the last unticked item, restores the group right.
            ClickCheck(form, item);
            Assert.True(Allowed(frame, "T01", "ADM", "VIEW"));
        }

        [Fact]
        public void OutsideEditModeAClickIsUndoneAndNothingSaved()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T01', '测试员', '1', 0)");
            ADMI01 form = Open(frame, "T01");
            TreeNode node = Node(form, "PURI14");
            string strMessage = null;
            // The first delegate picks an action for each window by its type and returns null for
            // others; the second makes the click that should raise the message.
            DialogDriver.Run(f => f is MessageBoxEx ? (Action)delegate
            {
                strMessage = DialogDriver.Field<Label>(f, "label1").Text;
                DialogDriver.Click(f, "确定");
            } : null, delegate
            {
                ClickCheck(form, node);
            });
            // Outside edit mode the click is refused with a 未进入修改模式 message, the box goes back
            // unticked, and ADMI02 gets no row for T01.
            Assert.StartsWith("未进入修改模式", strMessage);
            Assert.False(node.Checked);
            Assert.Equal("0", DialogDriver.Scalar(frame, "select count(*) from ADMI02 where MF001='T01'"));
        }

        [Fact]
        public void CopyReplacesTheTargetsRightsWithTheSources()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T02', '测试员', '1', 0)");
            // T02 starts with a right OLD that the copy must remove.
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('T02', 'OLD', 0, NULL, 1)");
            ADMI01 form = Open(frame, "admin");
            string strMessage = null;
            DialogDriver.Run(f =>
            {
                if (f is ADMI01COPY)
                    return delegate
                    {
                        // The ADMI01COPY dialog copies from admin to T02.
                        ComboBox from = DialogDriver.Field<ComboBox>(f, "comboBoxEx1");
                        from.SelectedIndex = from.FindString("admin");
                        ComboBox to = DialogDriver.Field<ComboBox>(f, "comboBoxEx2");
                        to.SelectedIndex = to.FindString("T02");
                        DialogDriver.Click(f, "确定");
                    };
                if (f is MessageBoxEx)
                    return delegate
                    {
                        strMessage = DialogDriver.Field<Label>(f, "label1").Text;
                        DialogDriver.Click(f, "确定");
                    };
                return null;
            }, delegate
            {
                DialogDriver.Click(form, "复制权限");
            });
            // The copy succeeds, T02 ends with as many ADMI02 rows as admin, the OLD row is gone,
            // and admin's MODIFY on PURI14 now belongs to T02 as well.
            Assert.Equal("成功复制!", strMessage);
            Assert.Equal(DialogDriver.Scalar(frame, "select count(*) from ADMI02 where MF001='admin'"),
                DialogDriver.Scalar(frame, "select count(*) from ADMI02 where MF001='T02'"));
            Assert.Null(DialogDriver.Scalar(frame, "select MF002 from ADMI02 where MF001='T02' and MF002='OLD'"));
            Assert.True(Allowed(frame, "T02", "PURI14", "MODIFY"));
        }

        // A box pressed outside 进入修改模式 goes back with one message (Mono reports the undo as
        // the key or click again).
        [Fact]
        public void BoxPressedOutsideEditModeGoesBackWithOneMessage()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.m_context.m_IDataBase.ExecuteNonquery("INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('T03', '测试员', '1', 0)");
            TreeNode node = Node(Open(frame, "T03"), "PURI14");
            node.TreeView.SelectedNode = node;
            // Space on the selected node presses its box from the keyboard. Answer replies OK to
            // each message and returns the texts it saw.
            List<string> texts = DialogDriver.Answer(DialogResult.OK, () => DialogDriver.Call(node.TreeView, "OnKeyDown", new KeyEventArgs(Keys.Space)));
            // Exactly one message, even where the undo itself is reported as another press.
            Assert.StartsWith("未进入修改模式", Assert.Single(texts));
            Assert.False(node.Checked);
        }
    }
}
