/* Stand-in for Windows (see README): turns the UTF-16 strings Mono passes to the "W" functions
   into UTF-8 for printing and for Linux file names. */
#include <stdint.h>
#include <stdlib.h>

static char *utf16_to_utf8(const uint16_t *text)
{
    size_t length = 0, at = 0;
    if (!text) return NULL;
    while (text[length]) length++;
    char *out = malloc(length * 3 + 1);
    for (size_t i = 0; i < length; i++) {
        uint16_t c = text[i];
        if (c < 0x80) out[at++] = (char)c;
        else if (c < 0x800) { out[at++] = 0xC0 | (c >> 6); out[at++] = 0x80 | (c & 0x3F); }
        else { out[at++] = 0xE0 | (c >> 12); out[at++] = 0x80 | ((c >> 6) & 0x3F); out[at++] = 0x80 | (c & 0x3F); }
    }
    out[at] = 0;
    return out;
}
