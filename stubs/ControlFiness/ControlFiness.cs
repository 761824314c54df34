// Stand-in for ControlFiness (real): reads the FINESS reference table (";"-separated text, a header line, then
// one row per establishment and year, columns in the order of NomColonne) and searches it by column.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ControlFiness
{
    /// <summary>
    /// Colonnes de la table, dans l'ordre du fichier.
    /// </summary>
    public enum NomColonne
    {
        Finess,
        finessgeo,
        NoFinessEta,
        RaiSocEt,
        Ssr,
        Annee
    }

    public class CtrlFiness
    {
        private string[] _tChamps;

        internal CtrlFiness(string[] tChamps)
        {
            _tChamps = tChamps;
        }

        public string NoFinessEta { get { return Champ(NomColonne.NoFinessEta); } }
        public string RaiSocEt { get { return Champ(NomColonne.RaiSocEt); } }
        public string Ssr { get { return Champ(NomColonne.Ssr); } }
        public string Annee { get { return Champ(NomColonne.Annee); } }

        internal string Champ(NomColonne eColonne)
        {
            return _tChamps[(int)eColonne];
        }
    }

    public class CtrlFinessSrv
    {
        private List<CtrlFiness> _lstFiness;

        public CtrlFinessSrv(string sFichier)
        {
            // La première ligne est l'en-tête.
            _lstFiness = File.ReadAllLines(sFichier, Encoding.Default).Skip(1)
                .Where(s => s.Trim() != string.Empty)
                .Select(s => new CtrlFiness(s.Split(';').Select(c => c.Trim()).ToArray())).ToList();
        }

        public List<CtrlFiness> RechListFinessParCol(NomColonne eColonne, string sValeur)
        {
            return _lstFiness.Where(f => f.Champ(eColonne) == sValeur).ToList();
        }
    }
}
