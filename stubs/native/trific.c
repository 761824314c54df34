/* Stand-in for the native trific.dll, export trific (real): reads the sort parameter file written from the
   Ssp_fichier templates, "NOM=valeur" lines: ENTREE, SORTIE, ERREUR, CLE=position,longueur,type (one line per
   key, in order; position from 0; type A text, D date JJMMAAAA), DOUBLONS=O, CLE_UNIQUE=O. Sorts ENTREE on the
   keys into SORTIE; DOUBLONS drops repeated identical lines; CLE_UNIQUE appends to ERREUR the lines whose keys
   are shared by different lines (they stay in SORTIE). Counts: lines read; lines dropped or sent to ERREUR.
   Returns 0, or 1 (parameter file), 2 (input), 3 (output). */
#include <stdio.h>
#include <stdint.h>
#include "chemin.h"

#define NB_CLES_MAX 10

typedef struct { int iPos, iLg; char cType; } OCle;
typedef struct { char *sLig; size_t iLg; long iNum; } OLigne;

static OCle tCles[NB_CLES_MAX];
static int iNbCles, bDoublons;

/* Caractère i de la clé, espace au-delà de la ligne ; une date JJMMAAAA se lit AAAAMMJJ. */
static unsigned char car(const OLigne *l, const OCle *c, int i)
{
    static const int tDate[8] = { 4, 5, 6, 7, 2, 3, 0, 1 };
    size_t p = c->iPos + (c->cType == 'D' && i < 8 ? tDate[i] : i);
    return p < l->iLg ? (unsigned char)l->sLig[p] : ' ';
}

/* Les fichiers écrits en Encoding.Default sous Mono commencent par la marque UTF-8 : ôtée, 3 (ou 0) rendu. */
static int sansBom(char *s)
{
    if (strncmp(s, "\xEF\xBB\xBF", 3) != 0) return 0;
    memmove(s, s + 3, strlen(s + 3) + 1);
    return 3;
}
static int compCles(const OLigne *a, const OLigne *b)
{
    for (int k = 0; k < iNbCles; k++)
        for (int i = 0; i < tCles[k].iLg; i++)
            if (car(a, &tCles[k], i) != car(b, &tCles[k], i))
                return car(a, &tCles[k], i) - car(b, &tCles[k], i);
    return 0;
}

/* Clés, puis (DOUBLONS) la ligne entière pour rapprocher les lignes identiques, puis l'ordre d'entrée. */
static int comparer(const void *pa, const void *pb)
{
    const OLigne *a = pa, *b = pb;
    int d = compCles(a, b);
    if (d == 0 && bDoublons) d = strcmp(a->sLig, b->sLig);
    return d ? d : (a->iNum > b->iNum) - (a->iNum < b->iNum);
}

int trific(const char *sNomFicSSP, uint64_t *dNbLigTT, uint64_t *dNbLigFilt)
{
    char *sFic = chemin(sNomFicSSP), *sEntree = NULL, *sSortie = NULL, *sErreur = NULL, *sLig = NULL, *v;
    int bUnique = 0, iRet = 0;
    size_t iTaille = 0;
    ssize_t iLg;
    long iNb = 0, iMax = 0;
    OLigne *tLig = NULL;
    FILE *f = fopen(sFic, "r"), *fS = NULL, *fE = NULL;
    *dNbLigTT = *dNbLigFilt = 0;
    iNbCles = bDoublons = 0;
    if (f == NULL) iRet = 1;
    else
    {
        while (getline(&sLig, &iTaille, f) != -1)
        {
            sLig[strcspn(sLig, "\r\n")] = '\0';
            sansBom(sLig);
            if ((v = strchr(sLig, '=')) == NULL) continue;
            *v++ = '\0';
            if (strcmp(sLig, "ENTREE") == 0) sEntree = chemin(v);
            else if (strcmp(sLig, "SORTIE") == 0) sSortie = chemin(v);
            else if (strcmp(sLig, "ERREUR") == 0) sErreur = chemin(v);
            else if (strcmp(sLig, "DOUBLONS") == 0) bDoublons = *v == 'O';
            else if (strcmp(sLig, "CLE_UNIQUE") == 0) bUnique = *v == 'O';
            else if (strcmp(sLig, "CLE") == 0 && iNbCles < NB_CLES_MAX
                     && sscanf(v, "%d,%d,%c", &tCles[iNbCles].iPos, &tCles[iNbCles].iLg, &tCles[iNbCles].cType) == 3)
                iNbCles++;
        }
        fclose(f);
        if (sEntree == NULL || sSortie == NULL || iNbCles == 0 || (bUnique && sErreur == NULL)) iRet = 1;
        else if ((f = fopen(sEntree, "r")) == NULL) iRet = 2;
    }
    if (iRet == 0)
    {
        while ((iLg = getline(&sLig, &iTaille, f)) != -1)
        {
            while (iLg > 0 && (sLig[iLg - 1] == '\n' || sLig[iLg - 1] == '\r')) sLig[--iLg] = '\0';
            if (iNb == 0) iLg -= sansBom(sLig);
            if (iNb == iMax) tLig = realloc(tLig, (iMax = iMax * 2 + 1024) * sizeof(OLigne));
            tLig[iNb] = (OLigne){ strdup(sLig), (size_t)iLg, iNb };
            iNb++;
        }
        fclose(f);
        *dNbLigTT = iNb;
        qsort(tLig, iNb, sizeof(OLigne), comparer);
        if ((fS = fopen(sSortie, "w")) == NULL || (bUnique && (fE = fopen(sErreur, "a")) == NULL)) iRet = 3;
    }
    if (iRet == 0)
    {
        /* Par groupe de lignes de même clé [i, j[ : les lignes gardées, puis celles qui partagent leur clé. */
        for (long i = 0, j, iGardees; i < iNb; i = j)
        {
            for (j = i + 1; j < iNb && compCles(&tLig[i], &tLig[j]) == 0; j++);
            iGardees = 0;
            for (long k = i; k < j; k++)
            {
                if (bDoublons && k > i && strcmp(tLig[k].sLig, tLig[k - 1].sLig) == 0)
                {
                    tLig[k].iNum = -1;
                    (*dNbLigFilt)++;
                    continue;
                }
                fprintf(fS, "%s\n", tLig[k].sLig);
                iGardees++;
            }
            for (long k = i; bUnique && iGardees > 1 && k < j; k++)
                if (tLig[k].iNum >= 0)
                {
                    fprintf(fE, "%s\n", tLig[k].sLig);
                    (*dNbLigFilt)++;
                }
        }
    }
    if (fS != NULL) fclose(fS);
    if (fE != NULL) fclose(fE);
    for (long k = 0; k < iNb; k++) free(tLig[k].sLig);
    free(tLig);
    free(sLig);
    free(sFic);
    free(sEntree);
    free(sSortie);
    free(sErreur);
    return iRet;
}
