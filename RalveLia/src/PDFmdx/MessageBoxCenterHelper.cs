using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Centres the next message box on a form: call Prep(form) just before MessageBox.Show. The
    /// box is moved once it has become the active form, from the form's message queue.
    /// </summary>
    internal class MessageBoxCenterHelper
    {
        public void Prep(Form owner)
        {
            if (owner == null || !owner.IsHandleCreated)
            {
                return;
            }
            owner.BeginInvoke(new MethodInvoker(delegate
            {
                Form box = Form.ActiveForm;
                if (box != null && box != owner)
                {
                    box.Location = new Point(owner.Left + (owner.Width - box.Width) / 2, owner.Top + (owner.Height - box.Height) / 2);
                }
            }));
        }
    }
}
