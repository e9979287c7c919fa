/* Stand-in for Windows' shell32.dll on Linux (see README): ShellExecuteW prints what it was asked to
   open and answers success. */
#include <stdio.h>
#include "utf16.h"

int ShellExecuteW(void *window, const uint16_t *operation, const uint16_t *file,
                  const uint16_t *parameters, const uint16_t *directory, int showCommand)
{
    char *texts[4] = { utf16_to_utf8(operation), utf16_to_utf8(file), utf16_to_utf8(parameters), utf16_to_utf8(directory) };
    printf("[shell32 stand-in] ShellExecuteW operation='%s' file='%s' parameters='%s' directory='%s' show=%d\n",
           texts[0] ? texts[0] : "", texts[1] ? texts[1] : "", texts[2] ? texts[2] : "", texts[3] ? texts[3] : "", showCommand);
    fflush(stdout);
    for (int i = 0; i < 4; i++) free(texts[i]);
    return 42; /* above 32: success */
}
