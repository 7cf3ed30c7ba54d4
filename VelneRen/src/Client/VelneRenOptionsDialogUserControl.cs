using System.Windows.Forms;
using VideoOS.Platform.Client;

namespace VelneRen.Client
{
    /// <summary>
    /// The plug-in's page in the client's options dialog. The plug-in has no options of its own
    /// yet, so the page only says so.
    /// </summary>
    public class VelneRenOptionsDialogUserControl : OptionsDialogUserControl
    {
        public VelneRenOptionsDialogUserControl()
        {
            Label labelInfo = new Label();
            labelInfo.Text = "Elnenix 360 has no options to set.";
            labelInfo.AutoSize = true;
            labelInfo.Location = new System.Drawing.Point(8, 8);
            this.Controls.Add(labelInfo);
        }
    }
}
