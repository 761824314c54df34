/*
 * Models hospital units read from fixed-width lines of 16 or 17 characters, and authorisation
 * codes read from semicolon-separated lines. UM.Parse cuts a line into a 4-character unit code, a
 * 9-character geographic finess and a 3-character authorisation, plus an optional one-character
 * hospitalisation type. A line of any other length is added to the shared error list
 * traitement_donnees.GestionErr.ColListErrUM. ToString and ToStringExport rebuild a 17-character
 * record from the fields, each in its own field order.
 */
using System;

namespace traitement.format
{
    public class UM
    {
        private string _sAnnee;

        /// <summary>
        /// Stores the line count passed to Parse, so errors and units can point back to their line.
        /// </summary>
        private int _nObs;

        private string _sCodeUM;

        private string _sTypeHosp;

        private string _sFinessGeographique;

        private string _sAutorisation;

        public string Annee
        {
            get
            {
                return _sAnnee;
            }

            set
            {
                _sAnnee = value;
            }
        }

        public int nObs
        {
            get
            {
                return _nObs;
            }

            set
            {
                _nObs = value;
            }
        }

        public string CodeUM
        {
            get
            {
                return _sCodeUM;
            }

            set
            {
                _sCodeUM = value;
            }
        }

        public string TypeHosp
        {
            get
            {
                return _sTypeHosp;
            }

            set
            {
                _sTypeHosp = value;
            }
        }

        public string FinessGeographique
        {
            get
            {
                return _sFinessGeographique;
            }

            set
            {
                _sFinessGeographique = value;
            }
        }

        public string Autorisation
        {
            get
            {
                return _sAutorisation;
            }

            set
            {
                _sAutorisation = value;
            }
        }

        public UM()
        {
            nObs = 0;
            CodeUM = string.Empty;
            // The parameterless constructor defaults the type to "M". The counter constructor
            // below leaves it empty.
            TypeHosp = "M";
            FinessGeographique = string.Empty;
            Autorisation = string.Empty.PadLeft(3, ' ');
            Annee = string.Empty;
        }

        public UM(int _nObs)
        {
            nObs = _nObs;
            CodeUM = string.Empty;
            TypeHosp = string.Empty;
            FinessGeographique = string.Empty;
            Autorisation = string.Empty.PadLeft(3, ' ');
            Annee = string.Empty;
        }

        /// <summary>
        /// Méthode de parsing des lignes pour le fichier RHS
        /// </summary>
        /// <param name="sLig">ligne à parser</param>
        /// <param name="nbLu">Nombre de lignes lues pour l'instant dans le fichier</param>
        /// <returns>Une nouvelle instance de la classe UM initialisée 
        /// à partir des éléments de la ligne sLig et null en cas d'erreur</returns>
        public static UM Parse(string sLig, ref int nbLu)
        {
            UM _UM = null;
            try
            {
                // Example: "U001123456789A01H" (17 characters) gives CodeUM "U001",
                // FinessGeographique "123456789", Autorisation "A01" and TypeHosp "H". Without its
                // final character, TypeHosp is empty.
                if (sLig.Length == 16 || sLig.Length == 17) // Lignes des UM
                {
                    // nbLu is only read here, never incremented.
                    _UM = new UM(nbLu);
                    _UM.CodeUM = sLig.Substring(0, 4);
                    _UM.FinessGeographique = sLig.Substring(4, 9);
                    _UM.Autorisation = sLig.Substring(13, 3);
                    if (sLig.Length == 17)
                    {
                        _UM.TypeHosp = sLig.Substring(16, 1);
                    }
                    else
                    {
                        _UM.TypeHosp = string.Empty;
                    }
                }
                else
                {
                    // The error row holds a fresh UM that has only the line number, and the method
                    // then returns null.
                    traitement_donnees.GestionErr.ColListErrUM.Add(new ErrUM(new UM(nbLu),
                                                                             "UM",
                                                                             "Mauvais format",
                                                                             string.Format("Longueur : {0} différente de 16 ou 17", sLig.Length),
                                                                             "Vérifier le traitement"));
                }
            }
            catch
            {
            }
            // A null sLig throws on Length. The empty catch swallows it, so the result is null and
            // no error row is added.
            return _UM;
        }

        /// <summary>
        /// Every field except nObs is copied. nObs stays 0, and the default "M" type is overwritten
        /// by the source's type. A null UM1 is caught, and the result is a default UM.
        /// </summary>
        public static UM Copy(UM UM1)
        {
            UM _UM = new UM();
            try
            {
                _UM.CodeUM = UM1.CodeUM;
                _UM.Annee = UM1.Annee;
                _UM.TypeHosp = UM1.TypeHosp;
                _UM.FinessGeographique = UM1.FinessGeographique;
                _UM.Autorisation = UM1.Autorisation;
            }
            catch
            {
            }
            return _UM;
        }

        public override string ToString()
        {
            try
            {
                // PadLeft only pads short values and never truncates, so a field longer than its
                // width makes the record longer than 17 characters. An empty TypeHosp becomes a
                // single space.
                return string.Format("{0}{1}{2}{3}",
                                     CodeUM.PadLeft(4, ' '),
                                     FinessGeographique.PadLeft(9, ' '),
                                     Autorisation.PadLeft(3, ' '),
                                     TypeHosp.PadLeft(1, ' '));
            }
            catch
            {
                // This is reached when a field is null, because calling PadLeft on null throws.
                return string.Empty.PadLeft(17, ' ');
            }
        }

        public string ToStringExport()
        {
            try
            {
                // Same fields as ToString, with the finess first: the sample line above exports as
                // "123456789U001A01H".
                return string.Format("{0}{1}{2}{3}",
                                     FinessGeographique.PadLeft(9, ' '),
                                     CodeUM.PadLeft(4, ' '),
                                     Autorisation.PadLeft(3, ' '),
                                     TypeHosp.PadLeft(1, ' '));
            }
            catch
            {
                return string.Empty.PadLeft(17, ' ');
            }
        }
    }
    public class AutorMed
    {
        private string _sCodeAutorMed;

        private string _sLibelle;

        public string CodeAutorMed
        {
            get
            {
                return _sCodeAutorMed;
            }

            set
            {
                _sCodeAutorMed = value;
            }
        }

        public string Libelle
        {
            get
            {
                return _sLibelle;
            }

            set
            {
                _sLibelle = value;
            }
        }

        public AutorMed()
        {
            CodeAutorMed = string.Empty.PadLeft(3, ' ');
            Libelle = string.Empty;
        }

        /// <summary>
        /// Only the first two fields are kept, and any further fields are ignored. A line without
        /// ';' or a null line throws; the wrapping exception carries the original's inner
        /// exception, not the original itself.
        /// </summary>
        public static AutorMed Parse(string sLig)
        {
            AutorMed _LigneTraite = null;
            try
            {
                string[] ss = sLig.Split(';');
                _LigneTraite = new AutorMed();
                _LigneTraite.CodeAutorMed = ss[0];
                _LigneTraite.Libelle = ss[1];
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur lors de AutorMed" +
                                    Environment.NewLine +
                                    ex.Message, ex.InnerException);
            }
            finally
            {
                if (_LigneTraite == null)
                {
                    _LigneTraite = new AutorMed();
                }
            }
            return _LigneTraite;
        }

        /// <summary>
        /// A null source throws before any field is assigned. The catch then returns the new
        /// default object, whose code is three spaces and whose label is empty.
        /// </summary>
        public static AutorMed Copy(AutorMed AutorCurr)
        {
            AutorMed A = null;
            try
            {
                A = new AutorMed();
                A.CodeAutorMed = AutorCurr.CodeAutorMed;
                A.Libelle = AutorCurr.Libelle;
            }
            catch
            {
            }
            finally
            {
                if (A == null)
                {
                    A = new AutorMed();
                }
            }
            return A;
        }
    }
}
