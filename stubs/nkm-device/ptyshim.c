/*
 * Part of the stand-in for the NKM interface device (stubs/nkm-device), preloaded with
 * LD_PRELOAD into Mono. Mono's SerialPort reads and sets the modem lines with TIOCMGET and
 * TIOCMSET/TIOCMBIS/TIOCMBIC and gives up when they fail; a pseudo-terminal has no modem lines
 * and answers ENOTTY. For those requests only, this answers as a line with DSR, CTS and CD up.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;
        errno = 0;
        return 0;
    }
    return result;
}
