/* Commun aux stand-ins natifs : les appelants passent des chemins Windows ('\'), rendus ici en '/'. */
#include <stdlib.h>
#include <string.h>

static char *chemin(const char *sChemin)
{
    char *s = strdup(sChemin ? sChemin : "");
    for (char *p = s; *p; p++)
        if (*p == '\\') *p = '/';
    return s;
}
