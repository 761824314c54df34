// Stand-in for QUATEVIA.API.PP.UTILS.Any2ansi (real): re-encodes a text file (BOM, else UTF-8, else Windows-1252)
// to the ANSI code page (Encoding.Default), keeps the lines of iNbCarMin..iNbCarMax characters and logs the others.
using System;
using System.IO;
using System.Text;

namespace QUATEVIA.API.PP.UTILS
{
    public class Any2ansi
    {
        /// <summary>
        /// Retour : 0 correct, 1 fichier source illisible, 2 minimum invalide, 3 maximum invalide.
        /// bEcrase à faux ajoute à la fin des fichiers de sortie et de log.
        /// </summary>
        public int any2ansi(string sFicEntree, string sFicSortie, string sFicLog, bool bEcrase, int iNbCarMin, int iNbCarMax,
                            ref long lTotLigCons, ref long lTotLigOk, ref long lTotLigKo)
        {
            if (iNbCarMin < 0)
                return 2;
            if (iNbCarMax < iNbCarMin)
                return 3;

            string sTexte;
            try
            {
                byte[] tOctets = File.ReadAllBytes(sFicEntree);
                try
                {
                    using (StreamReader srEnt = new StreamReader(new MemoryStream(tOctets), new UTF8Encoding(false, true), true))
                        sTexte = srEnt.ReadToEnd();
                }
                catch (DecoderFallbackException)
                {
                    sTexte = Encoding.GetEncoding(1252).GetString(tOctets);
                }
            }
            catch (IOException)
            {
                return 1;
            }

            using (StringReader srTexte = new StringReader(sTexte))
            using (StreamWriter swSortie = new StreamWriter(sFicSortie, !bEcrase, Encoding.Default))
            using (StreamWriter swLog = new StreamWriter(sFicLog, !bEcrase, Encoding.Default))
            {
                string sLigne;
                while ((sLigne = srTexte.ReadLine()) != null)
                {
                    lTotLigCons++;
                    if (sLigne.Length < iNbCarMin || sLigne.Length > iNbCarMax)
                    {
                        lTotLigKo++;
                        swLog.WriteLine("Ligne {0} : {1} caractères, hors limites [{2} - {3}]", lTotLigCons, sLigne.Length, iNbCarMin, iNbCarMax);
                    }
                    else
                    {
                        lTotLigOk++;
                        swSortie.WriteLine(sLigne);
                    }
                }
            }
            return 0;
        }
    }
}
