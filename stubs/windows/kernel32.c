/* Stand-in for Windows' kernel32.dll on Linux (see README): the functions the product imports. */
#include <stdio.h>
#include <string.h>
#include <sys/utsname.h>
#include <unistd.h>
#include "utf16.h"

#define MOVEFILE_REPLACE_EXISTING 0x1
#define MOVEFILE_DELAY_UNTIL_REBOOT 0x4

typedef struct {
    int size, major, minor, build, platform;
    char servicePack[128];
} OSVERSIONINFOA;

void *GetConsoleWindow(void)
{
    /* A process with a terminal has a console window; the handle is only passed on to ShowWindow. */
    return (isatty(0) || isatty(1)) ? (void *)1 : NULL;
}

int TerminateProcess(void *process, int exitCode)
{
    printf("[kernel32 stand-in] TerminateProcess(%p, %d)\n", process, exitCode);
    fflush(stdout);
    return 1;
}

int MoveFileEx(const uint16_t *existing, const uint16_t *newName, int flags)
{
    char *from = utf16_to_utf8(existing), *to = utf16_to_utf8(newName);
    int ok = 1;
    if (flags & MOVEFILE_DELAY_UNTIL_REBOOT) {
        /* Windows does this at the next start; here the request is only recorded. */
        printf("[kernel32 stand-in] MoveFileEx at reboot: '%s' -> '%s'\n", from, to ? to : "(delete)");
        fflush(stdout);
    } else if (!(flags & MOVEFILE_REPLACE_EXISTING) && to && access(to, F_OK) == 0) {
        ok = 0;
    } else {
        ok = to ? rename(from, to) == 0 : unlink(from) == 0;
    }
    free(from);
    free(to);
    return ok;
}

int GetVersionEx(OSVERSIONINFOA *info)
{
    struct utsname name;
    uname(&name);
    info->major = info->minor = info->build = 0;
    sscanf(name.release, "%d.%d.%d", &info->major, &info->minor, &info->build);
    info->platform = 2; /* VER_PLATFORM_WIN32_NT */
    info->servicePack[0] = 0;
    return 1;
}
