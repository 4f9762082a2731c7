/* Stand-in for user32.dll, the Windows user interface host, built into libuser32.so beside
   ERPU_Upgrade.exe. RegisterWindowMessage gives the same id (0xC000 and up) for the same name;
   BroadcastSystemMessage and FindWindowEx find no other window. */
#include <stdlib.h>
#include <string.h>

#define MAX_MESSAGES 256

static char *names[MAX_MESSAGES];
static int count;

int RegisterWindowMessage(const char *name)
{
    int i;
    if (name == NULL)
        return 0;
    for (i = 0; i < count; i++)
        if (strcmp(names[i], name) == 0)
            return 0xC000 + i;
    if (count == MAX_MESSAGES)
        return 0;
    names[count] = strdup(name);
    return 0xC000 + count++;
}

int BroadcastSystemMessage(int flags, int *recipients, int message, int wparam, int lparam)
{
    return 1;
}

void *FindWindowEx(void *parent, void *childAfter, const char *className, const char *windowName)
{
    return NULL;
}
