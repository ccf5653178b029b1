/*
 * Stand-in for the Windows CE kernel library coredll.dll (built to libcoredll.so, which Mono
 * finds for [DllImport("coredll.dll")]). It holds the one call CopyControl makes:
 * KernelIoControl with IOCTL_HAL_GET_DEVICEID. The device ID it answers with is this machine's
 * /etc/machine-id: its first 8 bytes are the preset ID and its next 8 the platform ID, after a
 * header of five ints (buffer size, preset-ID offset, preset-ID bytes, platform-ID offset,
 * platform-ID bytes). A buffer too small for the answer gets the size it needs at offset 0 and
 * errno 122 (ERROR_INSUFFICIENT_BUFFER); no readable ID, or another control code, gets errno 50
 * (ERROR_NOT_SUPPORTED). Mono hands errno to Marshal.GetLastWin32Error.
 */
#include <errno.h>
#include <stdio.h>
#include <string.h>

#define IOCTL_HAL_GET_DEVICEID ((0x101 << 16) | (21 << 2))
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INSUFFICIENT_BUFFER 122
#define ID_BYTES 8
#define HEADER_BYTES 20

static int read_machine_id(unsigned char *id, int count)
{
    char text[64];
    FILE *f = fopen("/etc/machine-id", "r");
    int n;
    if (f == NULL)
        return 0;
    n = fgets(text, sizeof text, f) != NULL;
    fclose(f);
    if (!n || (int)strlen(text) < 2 * count)
        return 0;
    for (n = 0; n < count; n++) {
        unsigned int b;
        if (sscanf(text + 2 * n, "%2x", &b) != 1)
            return 0;
        id[n] = (unsigned char)b;
    }
    return 1;
}

static void put_int(unsigned char *buf, int offset, int value)
{
    memcpy(buf + offset, &value, sizeof value);
}

int KernelIoControl(int code, void *in, int insize, unsigned char *out, int outsize, int *returned)
{
    unsigned char id[2 * ID_BYTES];
    int needed = HEADER_BYTES + 2 * ID_BYTES;
    (void)in;
    (void)insize;

    if (code != IOCTL_HAL_GET_DEVICEID || !read_machine_id(id, 2 * ID_BYTES)) {
        errno = ERROR_NOT_SUPPORTED;
        return 0;
    }
    if (out == NULL || outsize < needed) {
        if (out != NULL && outsize >= 4)
            put_int(out, 0, needed);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    put_int(out, 0, needed);
    put_int(out, 4, HEADER_BYTES);
    put_int(out, 8, ID_BYTES);
    put_int(out, 12, HEADER_BYTES + ID_BYTES);
    put_int(out, 16, ID_BYTES);
    memcpy(out + HEADER_BYTES, id, 2 * ID_BYTES);
    if (returned != NULL)
        *returned = needed;
    return 1;
}
