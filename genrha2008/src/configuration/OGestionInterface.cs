/*
 * Fills and reads the year and period combo boxes of a Windows Forms screen, and supplies
 * background colours and INI option values. Years run from the AnneeMini application setting
 * through next year. Periods are built for the selected year from the SoapDateDeb setting as
 * groups of 1, 2, 3, 4 or 6 months, each labelled with dates computed on Monday-to-Sunday weeks,
 * followed by a final whole-year entry. The year combo must be filled before the periods, since
 * CreaPeriode reads the chosen year through RenvoiAnnee.
 */
using System;
using System.Windows.Forms;
using configuration.format;
#pragma warning disable 618

namespace configuration
{
        public class OGestionInterface
	{
        private OConfig ConfCurr = null;
        /// <summary>
        /// Created on the first INI read or write and kept afterwards, so pointing OConfCurr at
        /// another configuration later does not change the file used.
        /// </summary>
        private Ini.IniFile OIni = null;

        #region Propriétés

        public OConfig OConfCurr
        {
            get { return this.ConfCurr; }
            set { this.ConfCurr = value; }
        }

        #endregion

        public OGestionInterface()
        {
        }

        /// <summary>
        /// Years are filled first because CreaPeriode reads the selected year from OAnnee; with no
        /// year selected, RenvVal falls back to the first item.
        /// </summary>
        public void InitCbTrim(ComboBox OPeriode, ComboBox OAnnee)
        {
            CreaAnnee(OAnnee);
            CreaPeriode(OPeriode, OAnnee);
        }

        public void CreaPeriode(System.Windows.Forms.ComboBox OPeriode, System.Windows.Forms.ComboBox OAnnee)
        {
            try
            {
                string sBorne = RecupPeriodicite();
                //Création et gestion des libellés par période
                switch (sBorne)
                {
                    // Only these divisors of twelve are kept; any other value, including a missing
                    // setting, gives monthly periods.
                    case "2":
                    case "3":
                    case "4":
                    case "6":
                        break;
                    default:    // Par mois
                        sBorne = "1";
                        break;
                }
                string sNomP = OFmtInterface.sFmtnPeriode;
                int iborne = System.Convert.ToInt32(sBorne);
                DateTime dtDebut = new DateTime();
                DateTime dtIssue = new DateTime();
                DateTime dt4DuMois = new DateTime();
                DateTime dtAnnee = new DateTime(System.Convert.ToInt32(RenvoiAnnee(OAnnee)), 01, 04);
                // 4 January always lies in the first week, so the Sunday strictly before it plus
                // one day is that week's Monday; if 4 January is a Thursday, that Sunday is 31
                // December and the start is Monday 1 January.
                dtDebut = RenvDimPrecSemDu4(new DateTime(System.Convert.ToInt32(RenvoiAnnee(OAnnee)), 01, 04)).AddDays(01);
                dt4DuMois = dtAnnee.AddMonths(iborne);
                // The first period ends on the Sunday strictly before the 4th of the month iborne
                // months later; with iborne 3 that is the last Sunday before 4 April.
                dtIssue = RenvDimPrecSemDu4(dt4DuMois);
                
                // dtDebut is not moved in the loop, so every label starts at the same Monday and
                // only the end date advances; the number after sNomP is i + iborne, so quarterly
                // periods are numbered 3, 6, 9 and 12.
                for (int i = 0; i < OFmtInterface.Mois.Length; i = i + iborne)
                {
                    OPeriode.Items.Add(OFmtInterface.sFmtdecalPeriode + dtDebut.Day + "/" + OFmtInterface.Mois[dtDebut.Month - 1] + OFmtInterface.sFmtfdecalPeriode + dtIssue.Day + "/" + OFmtInterface.Mois[dtIssue.Month - 1] + OFmtInterface.sFmtsuffPeriode + sNomP + System.Convert.ToString(i + iborne) + OFmtInterface.sFmtfsuffPeriode);
                    dt4DuMois = dt4DuMois.AddMonths(iborne);
                    dtIssue = RenvDimPrecSemDu4(dt4DuMois);
                }
                // Le mois 12 sera affiché "Année"
                OPeriode.Items.Add(OFmtInterface.sFmtdecalPeriode + sNomP + OFmtInterface.sFmtfdeclAnneePiod);
            }
            catch (System.Exception e)
            {
                throw new commun.OException("Erreur lors de la création des périodes" + System.Environment.NewLine + e.Message, e.InnerException);
            }
        }

		/// <summary>
		/// Only the periods are rebuilt and the year list is left as is, so this suits a change of
		/// the selected year.
		/// </summary>
		public void RefreshCbTrim(ComboBox OPeriode, ComboBox OAnnee)
		{
            OPeriode.Items.Clear();
            OPeriode.Refresh();
			CreaPeriode(OPeriode, OAnnee);
		}

        /// <summary>
        /// Always steps back at least one day before testing, so a Sunday input returns the Sunday
        /// a week earlier, never itself.
        /// </summary>
        public DateTime RenvDimPrecSemDu4 (DateTime dt4DuMois)
        {
            do
            {
                dt4DuMois = dt4DuMois.AddDays(-01);
            } while (dt4DuMois.DayOfWeek != DayOfWeek.Sunday);
            return dt4DuMois;

        }

        public void CreaAnnee(ComboBox OAnnee)
        {
            int iAnneeMini = 0;
            try
            {
                iAnneeMini = System.Convert.ToInt32(RecupAnneeMini());
                // The upper bound is inclusive, so next year is always offered; a missing or
                // non-numeric AnneeMini makes the conversion fail, and it is rethrown as
                // OException.
                for (int i = iAnneeMini; i <= DateTime.Now.Year + 1; i++)
                {
                    OAnnee.Items.Add(i.ToString());
                }
            }
            catch (System.Exception e)
            {
                throw new commun.OException("Erreur lors de la création des années" + System.Environment.NewLine + e.Message, e.InnerException);
            }
        }

        // permet de récupérer les informations lors du chargement de la combobox

        private string RecupPeriodicite()
        {
            return System.Configuration.ConfigurationSettings.AppSettings["SoapDateDeb"];
        }
        private string RecupAnneeMini()
        {
            return System.Configuration.ConfigurationSettings.AppSettings["AnneeMini"];
        }

        // permet de récupérer les informations lors du click
        public string  RenvoiAnnee(ComboBox OAnnee)
        {
            return RenvVal(OAnnee);
        }
        /// <summary>
        /// Turns the chosen entry into a month count: its position plus one, times the periodicity,
        /// so the second entry with quarterly periods gives 6.
        /// </summary>
        public string RenvoiPer(ComboBox OPeriode)
        {
            string sValPer = OPeriode.Text;
            int iNbMois;
            // S'il n'y a pas de valeur ou q'elle n'est pas belle
            if (sValPer.Trim() != string.Empty && OPeriode.Items.Contains(sValPer))
            {
                iNbMois = OPeriode.Items.IndexOf(sValPer) + 1;
                iNbMois = iNbMois * System.Convert.ToInt32(RecupPeriodicite());
            }
            else
            {
                // With no matching text and no selection, SelectedIndex is -1, so the count comes
                // out as 0.
                iNbMois = OPeriode.SelectedIndex + 1;
                iNbMois = iNbMois * System.Convert.ToInt32(RecupPeriodicite());
            }
            if (iNbMois < 0) { iNbMois = 1; }
            // The last entry is the whole-year item and is reported as "0" rather than as a month
            // count.
            if (OPeriode.SelectedIndex == (OPeriode.Items.Count - 1)) { iNbMois = 0;}
            return iNbMois.ToString();
        }
        public string RenvoiPerLib(ComboBox OPeriode)
        {
            return RenvVal(OPeriode);
        }

        /// <summary>
        /// Priority goes to typed text that matches an item, then to the first item when nothing is
        /// selected, then to the selected item; an empty list makes the fallback throw.
        /// </summary>
        private string RenvVal(ComboBox OCombo)
        {
            string sValAnnp = OCombo.Text;
            int iCache = OCombo.SelectedIndex;
            if (sValAnnp.Trim() != string.Empty && OCombo.Items.Contains(sValAnnp))
            {
                sValAnnp = OCombo.Items[OCombo.Items.IndexOf(sValAnnp)].ToString();
            }
            else if (iCache < 0)
            {
                sValAnnp = OCombo.Items[0].ToString();
            }
            else
            {
                sValAnnp = OCombo.Items[OCombo.SelectedIndex].ToString();
            }
            return sValAnnp;
        }

        public System.Drawing.Color RecupBackGrdCfg()
        {
            System.Drawing.Color Retour = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            try
            {
                // Expects "R,G,B" with each part from 0 to 255; a missing key, fewer than three
                // parts or an out-of-range part throws and leaves the Control colour.
                string[] saCoul = System.Configuration.ConfigurationSettings.AppSettings["CouleurFond"].Split(new Char[] { ',' });
                Retour = System.Drawing.Color.FromArgb(Convert.ToByte(saCoul[0]), Convert.ToByte(saCoul[1]), Convert.ToByte(saCoul[2]));
            }
            catch
            {// Si rien on met la valeur par défaut
                ;
            }
            return Retour;
        }
        public System.Drawing.Color RecupBackGrdCfg_GbSSR(System.Drawing.Color OwnerColorBackground)
        {
            System.Drawing.Color Retour = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            try
            {
                //DeepSkyBlue=191.241.255 Rouge=135,206,250;N+80,24
                Retour = System.Drawing.Color.FromArgb(OwnerColorBackground.R + 80 <= 255 ? OwnerColorBackground.R + 80 : 255, OwnerColorBackground.G + 24 <= 255 ? OwnerColorBackground.G + 24 : 255, OwnerColorBackground.B);
            }
            catch
            {//// Si rien on met la valeur par défaut
                Retour = OwnerColorBackground;
            }
            return Retour;
        }
        public System.Drawing.Color RecupBackGrdCfg_GbPSY(System.Drawing.Color OwnerColorBackground)
        {
            System.Drawing.Color Retour = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            try
            {
                //DeepSkyBlue=191.241.255 Rouge=135,206,250;0,0,N+20
                Retour = System.Drawing.Color.FromArgb(OwnerColorBackground.R, OwnerColorBackground.G, OwnerColorBackground.B + 20 <= 255 ? OwnerColorBackground.B + 20 : 255);
            }
            catch
            {//// Si rien on met la valeur par défaut
                Retour = OwnerColorBackground;
            }
            return Retour;
        }

        public string RenvoiVariableIni(string sParametre)
        {
            // OConfCurr must be set before the first INI call; values are read from the "Option"
            // section.
            if (this.OIni == null) { this.OIni = new Ini.IniFile(OConfCurr.sFicIni); }
            return OIni.IniReadValue("Option", sParametre);
        }

        public void EcritVariableIni(string sParametre, string sValeur)
        {
            if (this.OIni == null) { this.OIni = new Ini.IniFile(OConfCurr.sFicIni); }
            OIni.IniWriteValue("Option", sParametre, sValeur);
        }

        public void Dispose()
        {
        }
    }
}
