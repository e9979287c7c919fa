/* Stand-in for Windows' user32.dll on Linux (see README): ShowWindow and MessageBox print what they
   were asked; MessageBox answers OK. */
#include <stdio.h>

int ShowWindow(void *window, int showCommand)
{
    printf("[user32 stand-in] ShowWindow(%p, %d)\n", window, showCommand);
    fflush(stdout);
    return 1;
}

int MessageBox(int window, const char *text, const char *caption, unsigned type)
{
    printf("[user32 stand-in] MessageBox '%s': %s\n", caption ? caption : "", text ? text : "");
    fflush(stdout);
    return 1; /* IDOK */
}
