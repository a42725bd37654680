/*
 * Stand-in for Windows' shell32.dll under Mono: only ExtractIconEx, the one call MyDesk's GetIco
 * makes. MyDesk.csproj builds it as libshell32.so next to MyDesk.exe, where Mono looks for
 * "shell32.dll". There are no icon resources to read here, so a file that Windows takes icons
 * from (an existing .exe, .dll or .ico, and shell32.dll itself) gets blank grey icons made by
 * libgdiplus, Mono's GDI+; any other file, or a missing one, gets none.
 */
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

extern int GdiplusStartup(uintptr_t *token, const void *input, void *output);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern int GdipBitmapSetPixel(void *bitmap, int x, int y, uint32_t argb);
extern int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
extern int GdipDisposeImage(void *image);

static int has_icons(const char *file)
{
    char path[4096];
    struct stat st;
    const char *dot;
    size_t i;

    if (strcasecmp(file, "shell32.dll") == 0)
        return 1;
    for (i = 0; file[i] && i < sizeof(path) - 1; i++)
        path[i] = file[i] == '\\' ? '/' : file[i];
    path[i] = 0;
    dot = strrchr(path, '.');
    if (!dot || (strcasecmp(dot, ".exe") && strcasecmp(dot, ".dll") && strcasecmp(dot, ".ico")))
        return 0;
    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

static void *blank_icon(int size)
{
    struct { uint32_t version; void *callback; int no_thread; int no_codecs; } input = { 1, 0, 0, 0 };
    uintptr_t token;
    void *bitmap = 0, *icon = 0;
    int x, y;

    GdiplusStartup(&token, &input, 0);
    if (GdipCreateBitmapFromScan0(size, size, 0, 0x26200A /* 32bppARGB */, 0, &bitmap) != 0)
        return 0;
    for (y = 0; y < size; y++)
        for (x = 0; x < size; x++)
            GdipBitmapSetPixel(bitmap, x, y, 0xFFC0C0C0);
    GdipCreateHICONFromBitmap(bitmap, &icon);
    GdipDisposeImage(bitmap);
    return icon;
}

int ExtractIconEx(const char *file, int index, void **large, void **small, int count)
{
    int made = 0;

    (void)index;
    if (!file || count < 1 || !has_icons(file))
        return 0;
    if (large && (large[0] = blank_icon(32)))
        made++;
    if (small && (small[0] = blank_icon(16)))
        made++;
    return made;
}
