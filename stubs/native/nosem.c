/* Stand-in for the native nosem.dll, export no_semaine (real): the PMSI week (ISO 8601, Monday to Sunday)
   of a date JJMMAAAA, returned as AAAASS (year of the week's Thursday, week number); 0 for an unreadable date. */
#include <stdio.h>

/* Jours depuis le 01/01/1970 (calendrier grégorien). */
static long jours(int a, int m, int j)
{
    a -= m <= 2;
    long ere = (a >= 0 ? a : a - 399) / 400;
    long an = a - ere * 400;
    long quantieme = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + j - 1;
    return ere * 146097 + an * 365 + an / 4 - an / 100 + quantieme - 719468;
}

int no_semaine(const char *drep)
{
    int j, m, a;
    if (drep == NULL || sscanf(drep, "%2d%2d%4d", &j, &m, &a) != 3) return 0;
    long n = jours(a, m, j);
    long jeudi = n - ((n % 7 + 10) % 7) + 3;   /* le 01/01/1970 est un jeudi */
    if (jeudi < jours(a, 1, 1)) a--;
    else if (jeudi >= jours(a + 1, 1, 1)) a++;
    return a * 100 + (int)((jeudi - jours(a, 1, 1)) / 7) + 1;
}
