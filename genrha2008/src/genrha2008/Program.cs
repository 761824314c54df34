/*
 * Runs the main form only when this process creates the named mutex, so a second launch just shows
 * a warning; any exception during startup or the run is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace genrha2008
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            try
            {
                // empêche une nouvelle ouverture de l'application
                bool fCreated;
                String mutexName = "WGENRHANEW";
                // fCreated comes back false when another process already holds a mutex with this
                // name.
                Mutex appMutex = new Mutex(true, mutexName, out fCreated);
                if (fCreated)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new OFrmPp());
                    // The mutex is released once Run returns, after the main form closes.
                    appMutex.ReleaseMutex();
                }
                else
                {
                    MessageBox.Show("Une copie de l'application est déjà ouverte!!\rVous ne pouvez pas ouvrir " + Application.ProductName + " une deuxième fois.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Une erreur inattendue s'est produite dans le contrôle de l'application" + Environment.NewLine + ex.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
