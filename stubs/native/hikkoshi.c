/*
 * Stand-in for Hikkoshi.dll, the library of the PC settings mover that the program imports
 * (built as libHikkoshi.so). Shell folders are built from $HOME as Windows-style paths; the
 * PC settings archive HIKKOSHI.cab is a plain text file that records which items were asked for.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static volatile int g_cancel;

/* 0x06 Documents, 0x18 Pictures, 0x19 Music, 0x1A Videos, 0x0B AppData\Roaming; else "". */
void GetShellFolerPath(char *dest, int type)
{
    const char *home = getenv("HOME") ? getenv("HOME") : "";
    const char *sub;
    int n = (int)strlen(home);
    char *p;

    switch (type) {
    case 0x06: sub = "Documents"; break;
    case 0x18: sub = "Pictures"; break;
    case 0x19: sub = "Music"; break;
    case 0x1A: sub = "Videos"; break;
    case 0x0B: sub = "AppData\\Roaming"; break;
    default: dest[0] = '\0'; return;
    }
    while (1 < n && home[n - 1] == '/') {     /* HOME given with a trailing '/' */
        n--;
    }
    snprintf(dest, 1024, "%.*s\\%s", n, home, sub);
    for (p = dest; *p; p++) {
        if (*p == '/') {
            *p = '\\';
        }
    }
}

/* There is no Outlook here. */
int isOutlookActive(void)
{
    return 0;
}

/* Writes $HOME/AppData/PCBackupNavi/Temp/HIKKOSHI.cab; 0, -2 when the disk is full, -1 otherwise. */
int CreateHikkoshiCab(int ieop, int fvt, int rss, int olk, int wlm)
{
    const char *names[5] = { "InternetOptions", "Favorites", "RSSFeeds", "Outlook", "WindowsLiveMail" };
    int items[5] = { ieop, fvt, rss, olk, wlm };
    const char *home = getenv("HOME");
    char path[1024];
    FILE *fp;
    int i, ok;

    g_cancel = 0;
    snprintf(path, sizeof(path), "%s/AppData/PCBackupNavi/Temp/HIKKOSHI.cab", home ? home : "");
    fp = fopen(path, "w");
    if (fp == NULL) {
        return errno == ENOSPC ? -2 : -1;
    }
    ok = fprintf(fp, "[HIKKOSHI]\r\n") > 0;
    for (i = 0; i < 5 && ok && !g_cancel; i++) {
        ok = fprintf(fp, "%s=%d\r\n", names[i], items[i] ? 1 : 0) > 0;
    }
    errno = 0;
    if (fclose(fp) != 0) {
        ok = 0;
    }
    if (!ok || g_cancel) {
        i = errno;
        remove(path);
        return i == ENOSPC ? -2 : -1;
    }
    return 0;
}

/* Stops a CreateHikkoshiCab that is running. */
void Cancel(void)
{
    g_cancel = 1;
}
