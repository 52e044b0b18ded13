/*
 * Exercises CmsPlugin commands through MainFrame.ExecutePlugin: document numbering (INITCODE,
 * GETCODING, USECODING and the CODING window), member levels in CMSI03, the SET_ALL settings
 * window and the message box. DialogDriver.Run handles the windows a command opens. Its first
 * delegate returns the action for a window by type, and its second makes the call that opens them.
 * Results are checked through the plugin return and through direct queries on CMSI02, CMSI03 and
 * SystemInfo.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CmsPlugins;
using ERP.Plugins;
using ErpKernel;
using UILibrary.WinControls;
using Xunit;

namespace ErpTests
{
    [Collection("erp")]
    public class CmsTests
    {
        private readonly ErpFixture fixture;

        public CmsTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        private static string GetCoding(MainFrame frame, string strType)
        {
            // ResultString1 of GETCODING is the next number for a document type, and an empty
            // string when no rule exists.
            return frame.ExecutePlugin("CmsPlugin", "GETCODING", 0, strType, "").ResultString1;
        }

        [Fact]
        public void NumberingCountsOnAfterUseAndRestartsWithANewPeriod()
        {
            MainFrame frame = fixture.NewMainFrame();
            string strDay = DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal("", GetCoding(frame, "PURI09"));

            // INITCODE: mode 3 (prefix + yyyyMMdd + serial), prefix JH, width 4, separator off
            frame.ExecutePlugin("CmsPlugin", "INITCODE", 3, "PURI09", "JH", "-");
            // GETCODING only previews the number: asking twice yields 0001 both times.
            // ResultString2 carries the serial, 1, that USECODING takes.
            IPluginReturn ret = frame.ExecutePlugin("CmsPlugin", "GETCODING", 0, "PURI09", "");
            Assert.Equal("JH" + strDay + "0001", ret.ResultString1);
            Assert.Equal("1", ret.ResultString2);
            Assert.Equal("JH" + strDay + "0001", GetCoding(frame, "PURI09"));

            // USECODING with that serial moves the counter on, so the next preview is 0002.
            Assert.True(frame.ExecutePlugin("CmsPlugin", "USECODING", 0, "PURI09", ret.ResultString2, "").ResultOK);
            Assert.Equal("JH" + strDay + "0002", GetCoding(frame, "PURI09"));
            // USECODING fails for a type with no rule.
            Assert.False(frame.ExecutePlugin("CmsPlugin", "USECODING", 0, "NORULE", "1", "").ResultOK);

            // With the counter at 41 and an old date, GETCODING starts over at 0001 for today,
            // writing 0 into MJ007 and today into MJ008.
            frame.m_context.m_IDataBase.ExecuteNonquery("UPDATE CMSI02 SET MJ007=41, MJ008='20000101' WHERE MJ001='PURI09'");
            Assert.Equal("JH" + strDay + "0001", GetCoding(frame, "PURI09"));
            Assert.Equal("0", DialogDriver.Scalar(frame, "select MJ007 from CMSI02 where MJ001='PURI09'"));
            Assert.Equal(strDay, DialogDriver.Scalar(frame, "select MJ008 from CMSI02 where MJ001='PURI09'"));
        }

        [Fact]
        public void CodingWindowSavesTheRuleThatGetCodingFollows()
        {
            MainFrame frame = fixture.NewMainFrame();
            string strPreview = null;
            DialogDriver.Run(f => f is frmCodingPrinciple ? (Action)delegate
            {
                TreeView tree = DialogDriver.Field<TreeView>(f, "treeViewEx1");
                // Document types sit one level under the roots and are found by Tag.
                TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => (string)n.Tag == "PURI07");
                DialogDriver.Call(f, "treeViewEx1_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                // PURI07 is given format index 5, prefix CG, width 3 and the separator -. The
                // preview read before 应用 must equal what GETCODING returns later.
                DialogDriver.Field<ComboBox>(f, "comboBoxEx1").SelectedIndex = 5;
                DialogDriver.Field<TextBox>(f, "textBoxEx1").Text = "CG";
                DialogDriver.Field<TextBox>(f, "numTextBox1").Text = "3";
                DialogDriver.Field<CheckBox>(f, "checkBox1").Checked = true;
                DialogDriver.Field<TextBox>(f, "textBoxEx2").Text = "-";
                strPreview = DialogDriver.Field<TextBox>(f, "textBoxEx3").Text;
                DialogDriver.Click(f, "应用");
                node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => (string)n.Tag == "PURI09");
                DialogDriver.Call(f, "treeViewEx1_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                // PURI09 only changes format to index 2; the assertions expect the current year
                // followed by 001.
                DialogDriver.Field<ComboBox>(f, "comboBoxEx1").SelectedIndex = 2;
                DialogDriver.Click(f, "应用");
                f.Close();
            } : null, delegate
            {
                frame.ExecutePlugin("CmsPlugin", "CODING");
            });
            // The expected numbers are built from the current year, so they follow the clock.
            string strNumber = "CG" + DateTime.Now.Year + "-001";
            Assert.Equal(strNumber, strPreview);
            Assert.Equal(strNumber, GetCoding(frame, "PURI07"));
            Assert.Equal(DateTime.Now.Year + "001", GetCoding(frame, "PURI09"));
        }

        [Fact]
        public void MemberLevelEditRefusesADuplicateNameThenSavesAndSelects()
        {
            MainFrame frame = fixture.NewMainFrame();
            // The counters let each callback act differently per appearance: iLevel counts CMSI03
            // windows and iInfo counts frmCKInfo dialogs.
            int iLevel = 0, iInfo = 0;
            string strMessage = null, strReopened = null;
            IPluginReturn ret = null;
            DialogDriver.Run(f =>
            {
                if (f is CMSI03)
                    return delegate
                    {
                        DataGridView grid = DialogDriver.Field<DataGridView>(f, "dataGridViewEx1");
                        // On the first visit 黄金会员 is edited through 修改; on the second, 金卡会员 is
                        // picked through 选择.
                        grid.CurrentCell = grid[0, grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == (iLevel == 0 ? "黄金会员" : "金卡会员")).Index];
                        DialogDriver.Click(f, iLevel++ == 0 ? "修改" : "选择");
                    };
                if (f is frmCKInfo)
                    return delegate
                    {
                        TextBox name = DialogDriver.Field<TextBox>(f, "textBoxEx1");
                        // The first dialog renames the level to the existing 普通会员 and is refused.
                        // The second still shows 黄金会员 and saves it as 金卡会员 with 90. Any later
                        // dialog is cancelled.
                        if (iInfo++ == 0)
                            name.Text = "普通会员";
                        else
                        {
                            strReopened = name.Text;
                            name.Text = "金卡会员";
                            DialogDriver.Field<TextBox>(f, "numTextBox1").Text = "90";
                        }
                        DialogDriver.Click(f, iInfo > 2 ? "取消" : "确定");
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
                ret = frame.ExecutePlugin("CmsPlugin", "CMSI03");
            });
            // The return carries the picked level and its value. The old name is gone and CMSI03
            // still holds 4 rows, so the edit replaced the level rather than adding one.
            Assert.Equal("该会员级别已经存在,不允许重复!", strMessage);
            Assert.Equal("黄金会员", strReopened);
            Assert.True(ret.ResultOK);
            Assert.True(ret.ResultDataChanged);
            Assert.Equal("金卡会员", ret.ResultString1);
            Assert.Equal("90", ret.ResultString2);
            Assert.Equal("90", DialogDriver.Scalar(frame, "select MK002 from CMSI03 where MK001='金卡会员'"));
            Assert.Null(DialogDriver.Scalar(frame, "select MK001 from CMSI03 where MK001='黄金会员'"));
            Assert.Equal("4", DialogDriver.Scalar(frame, "select count(*) from CMSI03"));
        }

        [Fact]
        public void SettingsWindowSavesTheCompanyDetails()
        {
            MainFrame frame = fixture.NewMainFrame();
            IPluginReturn ret = null;
            DialogDriver.Run(f => f is frmAllSetting ? (Action)delegate
            {
                DialogDriver.Field<TextBox>(f, "textBoxEx2").Text = "华东贸易";
                DialogDriver.Field<TextBox>(f, "textBoxEx5").Text = "021-1234";
                DialogDriver.Click(f, "保存");
            } : null, delegate
            {
                ret = frame.ExecutePlugin("CmsPlugin", "SET_ALL");
            });
            Assert.True(ret.ResultOK);
            // Both fields are stored in the ALL_SETTING row of SystemInfo, as S_0002 and S_0005.
            Assert.Equal("华东贸易", DialogDriver.Scalar(frame, "select S_0002 from SystemInfo where S_CLASS='ALL_SETTING'"));
            Assert.Equal("021-1234", DialogDriver.Scalar(frame, "select S_0005 from SystemInfo where S_CLASS='ALL_SETTING'"));
        }

        [Fact]
        public void MessageBoxAnswersWithTheButtonPressed()
        {
            MainFrame frame = fixture.NewMainFrame();
            // strButton is the button the callback presses next, with null meaning close the box;
            // bNoShown records whether a visible 否 button exists.
            string strButton = "是";
            bool bNoShown = false;
            DialogDriver.Run(f => f is MessageBoxEx ? (Action)delegate
            {
                bNoShown = DialogDriver.All(f).Any(c => c is VistaButton && ((VistaButton)c).ButtonText == "否" && c.Visible);
                if (strButton == null)
                    f.Close();
                else
                    DialogDriver.Click(f, strButton);
            } : null, delegate
            {
                // Style 2 shows a 否 button, and pressing 是 answers Yes.
                Assert.Equal(DialogResult.Yes, frame.m_context.MessageBoxEx("确定要删除 A01 ?", "提示", "2"));
                Assert.True(bNoShown);
                strButton = "否";
                // Through MSGBOX, pressing 否 gives ResultOK false and N.
                IPluginReturn ret = frame.ExecutePlugin("CmsPlugin", "MSGBOX", 1, "确定要删除 A01 ?", "提示", "2");
                Assert.False(ret.ResultOK);
                Assert.Equal("N", ret.ResultString1);
                // Closing without pressing a button gives C.
                strButton = null;
                Assert.Equal("C", frame.ExecutePlugin("CmsPlugin", "MSGBOX", 1, "确定?", "提示", "2").ResultString1);
                strButton = "确定";
                // Style 0 shows no 否; pressing 确定 still leaves ResultOK false and ResultString1
                // null.
                ret = frame.ExecutePlugin("CmsPlugin", "MSGBOX", 1, "保存成功!", "", "0");
                Assert.False(bNoShown);
                Assert.False(ret.ResultOK);
                Assert.Null(ret.ResultString1);
            });
        }
    }
}
