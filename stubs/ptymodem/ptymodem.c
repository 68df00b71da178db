/* Stand-in (not part of the program) for the modem-control lines (DTR, RTS, CTS, ...) of a serial
 * port on a pseudo-terminal, which has none: Mono's SerialPort sets DTR and RTS when it opens a
 * port, and the kernel refuses those ioctls on a pty. Loaded with LD_PRELOAD, this keeps the lines
 * of each pty in memory instead; every other ioctl, and these on a real port, go to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *argument = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int result = real_ioctl(fd, request, argument);
    if (result != -1 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= 1024 || !isatty(fd))
        return result;
    int *bits = (int *)argument;
    switch (request) {
    case TIOCMGET: *bits = lines[fd]; return 0;
    case TIOCMSET: lines[fd] = *bits; return 0;
    case TIOCMBIS: lines[fd] |= *bits; return 0;
    case TIOCMBIC: lines[fd] &= ~*bits; return 0;
    default: errno = ENOTTY; return -1;
    }
}
