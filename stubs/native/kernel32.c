/* Stand-in for kernel32 GetPrivateProfileString / WritePrivateProfileString (real): reads and writes the value
   of a key in a section of an INI file ("[section]" and "key=value" lines, names without regard to case). */
#include <stdio.h>
#include <strings.h>
#include <ctype.h>
#include "chemin.h"

/* Lit le fichier en lignes (terminaisons comprises) ; *piNb lignes. */
static char **lireLignes(const char *sFic, int *piNb)
{
    char **tLig = NULL, *sLig = NULL;
    size_t iTaille = 0;
    *piNb = 0;
    FILE *f = fopen(sFic, "r");
    if (f == NULL) return NULL;
    while (getline(&sLig, &iTaille, f) != -1)
    {
        tLig = realloc(tLig, (*piNb + 1) * sizeof(char *));
        tLig[(*piNb)++] = strdup(sLig);
    }
    free(sLig);
    fclose(f);
    return tLig;
}

/* Le nom entre [deb, fin[ sans blancs autour est-il sNom ? */
static int memeNom(const char *deb, const char *fin, const char *sNom)
{
    while (deb < fin && isspace((unsigned char)*deb)) deb++;
    while (fin > deb && isspace((unsigned char)fin[-1])) fin--;
    return (size_t)(fin - deb) == strlen(sNom) && strncasecmp(deb, sNom, fin - deb) == 0;
}

/* Section de la ligne ("[nom]"), sinon NULL ; *pFin pointe sur le ']'. */
static const char *nomSection(const char *sLig, const char **pFin)
{
    while (isspace((unsigned char)*sLig)) sLig++;
    if (*sLig != '[' || (*pFin = strchr(sLig, ']')) == NULL) return NULL;
    return sLig + 1;
}

/* Indice de la ligne de la clé (retour) et de sa section (*piSection), -1 si absente. */
static int chercher(char **tLig, int iNb, const char *sSection, const char *sCle, int *piSection)
{
    const char *deb, *fin;
    int bDans = 0;
    *piSection = -1;
    for (int i = 0; i < iNb; i++)
    {
        if ((deb = nomSection(tLig[i], &fin)) != NULL)
        {
            bDans = memeNom(deb, fin, sSection);
            if (bDans && *piSection < 0) *piSection = i;
        }
        else if (bDans && (fin = strchr(tLig[i], '=')) != NULL && memeNom(tLig[i], fin, sCle))
            return i;
    }
    return -1;
}

static void liberer(char **tLig, int iNb)
{
    for (int i = 0; i < iNb; i++) free(tLig[i]);
    free(tLig);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size,
                            const char *filePath)
{
    char *sFic = chemin(filePath);
    int iNb, iSection, iLg = 0;
    char **tLig = lireLignes(sFic, &iNb);
    int i = chercher(tLig, iNb, section, key, &iSection);
    const char *deb = i < 0 ? def : strchr(tLig[i], '=') + 1;
    const char *fin = deb + strlen(deb);
    while (isspace((unsigned char)*deb)) deb++;
    while (fin > deb && isspace((unsigned char)fin[-1])) fin--;
    if (size > 0)
    {
        iLg = fin - deb < size - 1 ? (int)(fin - deb) : size - 1;
        memcpy(retVal, deb, iLg);
        retVal[iLg] = '\0';
    }
    liberer(tLig, iNb);
    free(sFic);
    return iLg;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
    char *sFic = chemin(filePath);
    int iNb, iSection;
    char **tLig = lireLignes(sFic, &iNb);
    int i = chercher(tLig, iNb, section, key, &iSection), iIns = i;
    const char *fin;
    /* Une clé nouvelle va à la fin de sa section ; une section nouvelle, à la fin du fichier. */
    if (i < 0)
        for (iIns = iSection < 0 ? iNb : iSection + 1; iIns < iNb && nomSection(tLig[iIns], &fin) == NULL; iIns++);
    FILE *f = fopen(sFic, "w");
    if (f != NULL)
    {
        for (int j = 0; j <= iNb; j++)
        {
            if (j == iIns)
            {
                if (j > 0 && tLig[j - 1][strlen(tLig[j - 1]) - 1] != '\n') fputs("\r\n", f);
                if (iSection < 0) fprintf(f, "[%s]\r\n", section);
                if (i < 0) fprintf(f, "%s=%s\r\n", key, val);
                else fprintf(f, "%.*s=%s\r\n", (int)(strchr(tLig[i], '=') - tLig[i]), tLig[i], val);
            }
            if (j < iNb && j != i) fputs(tLig[j], f);
        }
        fclose(f);
    }
    liberer(tLig, iNb);
    free(sFic);
    return f != NULL;
}
