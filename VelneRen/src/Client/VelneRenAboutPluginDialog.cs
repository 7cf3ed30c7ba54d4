/*
 * Builds a fixed-size About dialog entirely in code, with a label for the plug-in name, a second
 * label that stays empty until SetSDKVersion fills it, and an OK button that both a click and the
 * Enter key use to close the dialog with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelneRen.Client
{
    /// <summary>
    /// About box of the plug-in: its name and version, and the version of the dewarping SDK that
    /// the caller reads from the wrapper and passes to SetSDKVersion.
    /// </summary>
    public class VelneRenAboutPluginDialog : Form
    {
        private GEISDKWrapperInterface.IGEISDKWrapper m_GEISDKWrapper;
        private Label labelSDKVersion;

        public VelneRenAboutPluginDialog(GEISDKWrapperInterface.IGEISDKWrapper wrapper)
        {
            m_GEISDKWrapper = wrapper;

            this.Text = "About Elnenix 360";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 110);

            Label labelPlugin = new Label();
            labelPlugin.Text = "Elnenix 360, version 2.0.0";
            labelPlugin.Location = new Point(12, 12);
            labelPlugin.AutoSize = true;

            // Empty until SetSDKVersion is called; AutoSize then widens it to fit whatever text is
            // set.
            labelSDKVersion = new Label();
            labelSDKVersion.Location = new Point(12, 40);
            labelSDKVersion.AutoSize = true;

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            // With a DialogResult set, a click closes a modal dialog without any click handler.
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(213, 75);

            this.Controls.Add(labelPlugin);
            this.Controls.Add(labelSDKVersion);
            this.Controls.Add(buttonOK);
            this.AcceptButton = buttonOK;
        }

        public void SetSDKVersion(string sdkVersion)
        {
            // The version text is not checked; a null sdkVersion shows just "SDK version ", since
            // string concatenation treats null as empty.
            labelSDKVersion.Text = "SDK version " + sdkVersion;
        }
    }
}
