using System;
using System.Windows.Forms;

namespace melmenex.ide.opcuaeditor.Forms
{
    public partial class ConnectServer : UserControl
    {
        public ConnectServer()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the designer's items exist; index 0 needs at least
            // one item, or WinForms throws.
            comboBox1.SelectedIndex = 0;
        }
        private void ComboBoxMessageSecurityMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any mode change resets policy and certificate to index 0, "None", and disables them.
            ComboBoxSecurityPolicies.SelectedIndex = 0;
            ComboBoxCertificate.SelectedIndex = 0;

            // Labels are disabled with their combo boxes, so the whole policy and certificate
            // group looks inactive.
            LabelCertificate.Enabled = false;
            label2.Enabled = false;
            ComboBoxSecurityPolicies.Enabled = false;
            ComboBoxCertificate.Enabled = false;
        }

        private void ConnectServer_Load(object sender, EventArgs e)
        {
            // Load fires once, before the control first shows, so these defaults apply then.
            RadioLayoutFromLiveServer.Checked = true;
            RadioAuthentificationAnonymous.Checked = true;
            // Gives this button initial keyboard focus.
            ButtonCreateConfigurationPOU.Select();
        }
    }
}
