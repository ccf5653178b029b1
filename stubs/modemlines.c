/*
 * Stand-in for a serial port's modem lines, loaded with LD_PRELOAD (libmodemlines.so). A
 * pseudo-terminal, such as the one stubs/gps-receiver.py links as COMn, has no modem lines, and
 * Mono's SerialPort.Open fails when the TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC ioctls answer
 * ENOTTY. This shim answers those four with success (every line off) and passes every other
 * ioctl through to the C library.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    switch (request) {
    case TIOCMGET:
        if (arg != NULL)
            *(int *)arg = 0;
        return 0;
    case TIOCMSET:
    case TIOCMBIS:
    case TIOCMBIC:
        return 0;
    }
    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
