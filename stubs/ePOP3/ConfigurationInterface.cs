// Stand-in for the configuration control of Quatevia.ePOP3.Interface.Client (real): edits the
// delivery folder of an EPOPClientConfiguration and moves it between the file and the screen.
using System.Drawing;
using System.Windows.Forms;

namespace Quatevia.ePOP3.Interface.Client
{
    public class ConfigurationInterface : UserControl
    {
        private readonly Label lbDepot = new Label { Text = "Dossier de dépôt des envois :", Location = new Point(8, 16), AutoSize = true };
        private readonly TextBox tbDepot = new TextBox { Location = new Point(8, 38), Width = 300 };
        private readonly Button btDepot = new Button { Text = "...", Location = new Point(314, 36), Size = new Size(30, 24) };
        private readonly Label lbFichier = new Label { Location = new Point(8, 72), AutoSize = true };

        public ConfigurationInterface()
        {
            Controls.AddRange(new Control[] { lbDepot, tbDepot, btDepot, lbFichier });
            btDepot.Click += delegate
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog { SelectedPath = tbDepot.Text })
                    if (fbd.ShowDialog(this) == DialogResult.OK) tbDepot.Text = fbd.SelectedPath;
            };
        }

        public EPOPClientConfiguration Configuration { get; set; }

        public void ConfigurationFromFile()
        {
            Configuration.LoadFromFile();
        }

        public void ConfigurationToFile()
        {
            Configuration.SaveToFile();
            lbFichier.Text = Configuration.FileName;
        }

        public void ConfigurationToScreen()
        {
            tbDepot.Text = Configuration.RepertoireDepot;
            lbFichier.Text = Configuration.FileName ?? "Configuration non enregistrée";
        }

        public void ConfigurationFromScreen()
        {
            Configuration.RepertoireDepot = tbDepot.Text;
        }
    }
}
