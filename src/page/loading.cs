using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdetia.page
{
    /// <summary>
    /// 请求等待窗体：显示提示文字，显示后在后台线程执行 work，由 closeOrder 关闭
    /// </summary>
    public class loading : Form
    {
        public loading(DoWorkEventHandler work, string text, bool flag)
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label);
            BackColor = Color.White;
            ClientSize = new Size(260, 80);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += work;
            Shown += delegate { worker.RunWorkerAsync(); };
        }

        public void closeOrder()
        {
            Close();
        }
    }
}
