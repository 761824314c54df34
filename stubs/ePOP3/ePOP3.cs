// Stand-in for the transmission client Quatevia.ePOP3. Real: the configuration file (Cle=Valeur lines),
// the basket and its export, the signature of this assembly's own file. Plain: ClientTransmitter
// stands in for the remote platform and delivers into the local folder RepertoireDepot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Quatevia.ePOP3
{
    public class EPOPClientConfiguration
    {
        /// <summary>Fichier de configuration de l'utilisateur.</summary>
        public static readonly string sFichierDefaut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EPOPClientConfiguration.txt");

        /// <summary>Fichier d'où la configuration a été lue ou où elle a été enregistrée ; null sinon.</summary>
        public string FileName { get; private set; }
        /// <summary>Adresse de la plateforme, donnée par l'appelant avant l'envoi.</summary>
        public string EpmsiURL { get; set; }
        /// <summary>Répertoire où l'envoi dépose le panier (clé RepertoireDepot).</summary>
        public string RepertoireDepot { get; set; }

        /// <summary>Lit le fichier de l'utilisateur ; sans fichier, rien n'est chargé.</summary>
        public void LoadFromFile()
        {
            if (!File.Exists(sFichierDefaut)) return;
            foreach (string sLigne in File.ReadAllLines(sFichierDefaut))
            {
                int i = sLigne.IndexOf('=');
                if (i > 0 && sLigne.Substring(0, i) == "RepertoireDepot") RepertoireDepot = sLigne.Substring(i + 1);
            }
            FileName = sFichierDefaut;
        }

        public void SaveToFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sFichierDefaut));
            File.WriteAllLines(sFichierDefaut, new[] { "RepertoireDepot=" + RepertoireDepot });
            FileName = sFichierDefaut;
        }
    }

    public class Basket
    {
        private readonly string sNom;
        internal readonly List<string> lstFichiers = new List<string>();

        /// <param name="sNom">sous-répertoire de l'export ("" : le répertoire même)</param>
        public Basket(string sNom)
        {
            this.sNom = sNom;
        }

        public void AddFile(string sFichier)
        {
            lstFichiers.Add(sFichier);
        }

        /// <summary>Copie les fichiers du panier dans sRepertoire ; renvoie le répertoire écrit.</summary>
        public string Export(string sRepertoire)
        {
            string sCible = Path.Combine(sRepertoire, sNom);
            Directory.CreateDirectory(sCible);
            foreach (string sFic in lstFichiers)
                File.Copy(sFic, Path.Combine(sCible, NomFichier(sFic)), true);
            return sCible;
        }

        /// <summary>Nom du fichier d'un chemin de l'appelant, qui peut séparer par '\\' ou par '/'.</summary>
        internal static string NomFichier(string sFic)
        {
            return sFic.Substring(sFic.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        /// <summary>Empreinte MD5 (hexadécimal) du fichier de cet assemblage.</summary>
        public static string CalculateEpopSigning()
        {
            using (MD5 oMd5 = MD5.Create())
            using (FileStream oFlux = File.OpenRead(typeof(Basket).Assembly.Location))
                return BitConverter.ToString(oMd5.ComputeHash(oFlux)).Replace("-", "");
        }
    }

    public static class ClientTransmitter
    {
        /// <summary>
        /// Dépose le panier dans RepertoireDepot avec un accusé de réception nommant l'adresse ;
        /// refuse une adresse vide ou une configuration non enregistrée. Renvoie le chemin de l'accusé.
        /// </summary>
        public static string TransmitBasket(Basket oPanier, EPOPClientConfiguration oConf)
        {
            if (string.IsNullOrEmpty(oConf.EpmsiURL))
                throw new InvalidOperationException("Envoi impossible : adresse de la plateforme non renseignée.");
            if (string.IsNullOrEmpty(oConf.FileName) || string.IsNullOrEmpty(oConf.RepertoireDepot))
                throw new InvalidOperationException("Envoi impossible : configuration e-pmsi non enregistrée.");
            string sCible = oPanier.Export(oConf.RepertoireDepot);
            List<string> lstAccuse = new List<string> { "Adresse=" + oConf.EpmsiURL, "Date=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            foreach (string sFic in oPanier.lstFichiers)
                lstAccuse.Add("Fichier=" + Basket.NomFichier(sFic) + ";" + new FileInfo(sFic).Length);
            string sAccuse = Path.Combine(sCible, "accuse_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt");
            File.WriteAllLines(sAccuse, lstAccuse);
            return sAccuse;
        }
    }
}
