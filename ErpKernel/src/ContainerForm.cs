using System.Windows.Forms;

namespace ErpKernel
{
    /// <summary>
    /// A page of the main window (the sales and stock flow charts): a borderless form that
    /// MainFrame hosts inside one of its tabs.
    /// </summary>
    public class ContainerForm : Form
    {
        public ContainerForm()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
        }
    }
}
