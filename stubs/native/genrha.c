/* Stand-in for the native genrha.dll, export genrha (plain): the RHA generator is not there; it only checks that
   the input file can be read and that the output and table folders exist: 0 if so, else 1. It writes nothing. */
#include <sys/stat.h>
#include <unistd.h>
#include "chemin.h"

static int existe(const char *sChemin, int bDossier)
{
    struct stat st;
    char *s = chemin(sChemin);
    int b = stat(s, &st) == 0 && (bDossier ? S_ISDIR(st.st_mode) : S_ISREG(st.st_mode) && access(s, R_OK) == 0);
    free(s);
    return b;
}

int genrha(const char *FicEntree, const char *FicSortie, const char *Mois, const char *Annee,
           const char *TypTraitement, const char *VerGenrha, const char *RepSortie, const char *RepTable)
{
    return existe(FicEntree, 0) && existe(RepSortie, 1) && existe(RepTable, 1) ? 0 : 1;
}
