/*
 * Extends TreeNode with a file-or-folder style, a name, a plugin name, a form index and a
 * permission string, and adds an enum of image slots. The two-argument constructor picks image
 * indexes from the style: a File node uses the txt slot for both normal and selected images, while
 * a Folder node sets only the normal image, to the closed folder. The parameterless constructor
 * instead sets defaults of File style, empty strings and form index "001", and leaves the image
 * indexes untouched.
 */
using System.Windows.Forms;

namespace ErpKernel
{
    /// <summary>
    /// 节点树类型
    /// </summary>
    public enum TreeNodeStyle
    {
        File,
        Folder
    }
    public enum TreeImgIndex
    {
        ClosedFolder=0, 
        OpendFolder=1,
        txt=2
    }
    /// <summary>
    /// 节点树继承类
    /// </summary>
    public class TreeNodeEx : TreeNode
    {
        private TreeNodeStyle _NoteStyle;
        private string _FileOrFolderName;
        private string _PluginName;
        private string _FormIndex;

        public TreeNodeEx()
        {
            
            _NoteStyle = TreeNodeStyle.File;
            Text = "";
            _FormIndex = "001";
            _FileOrFolderName = "";
            _PluginName = "";
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves FormIndex, FileOrFolderName and
        /// PluginName null rather than "001" or empty strings.
        /// </summary>
        public TreeNodeEx(TreeNodeStyle notestylt, string txt)
        {
            NoteStyle = notestylt;
            Text = txt;
            if (notestylt == TreeNodeStyle.File)
            {
                // Both indexes point into the owning TreeView's ImageList, so its image order must
                // follow TreeImgIndex.
                this.ImageIndex = (int)TreeImgIndex.txt;
                this.SelectedImageIndex = (int)TreeImgIndex.txt;
            }
            // No SelectedImageIndex is set here, so a selected folder node shows the owning
            // TreeView's SelectedImageIndex image.
            if(notestylt == TreeNodeStyle.Folder)
            {
                this.ImageIndex = (int)TreeImgIndex.ClosedFolder;
            }
        }

        /// <summary>
        /// Changing the style after construction does not update ImageIndex or SelectedImageIndex;
        /// only the two-argument constructor maps style to images.
        /// </summary>
        public TreeNodeStyle NoteStyle
        {
            get { return _NoteStyle; }
            set { _NoteStyle = value; }
        }

        public string FileOrFolderName
        {
            get { return _FileOrFolderName; }
            set { _FileOrFolderName = value; }
        }

        public string PluginName
        {
            get { return _PluginName; }
            set { _PluginName = value; }
        }

        public string FormIndex
        {
            get { return _FormIndex; }
            set { _FormIndex = value; }
        }

        /// <summary>
        /// 权限设置(ADMI01)中该菜单的细分权限,以';'分隔的ADMI00.MJ002
        /// </summary>
        public string strQX { get; set; }
    }

}
