/* Stand-in for the Windows host (kernel32) and for a real serial device's modem lines, built by the
 * build with the machine's gcc into Bin/libwinhost.so.
 * - QueryPerformanceCounter / QueryPerformanceFrequency, which Mono's kernel32 map lacks: a dllmap in
 *   each importing assembly's .dll.config points kernel32 here. They count nanoseconds of CLOCK_MONOTONIC.
 * - Loaded with LD_PRELOAD: the modem-line ioctls (TIOCMGET/SET/BIS/BIC) that Mono's SerialPort.Open
 *   sends, and that a pseudo-terminal refuses, succeed on a pseudo-terminal. Every other call goes on. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdlib.h>
#include <sys/ioctl.h>
#include <time.h>
#include <unistd.h>

int QueryPerformanceFrequency(long long *frequency)
{
    *frequency = 1000000000LL;
    return 1;
}

int QueryPerformanceCounter(long long *count)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    *count = (long long)now.tv_sec * 1000000000LL + now.tv_nsec;
    return 1;
}

static int is_pty(int fd)
{
    char name[64];
    return ttyname_r(fd, name, sizeof name) == 0 && name[0] == '/' && name[5] == 'p' && name[6] == 't' && name[7] == 's';
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *argument;

    va_start(args, request);
    argument = va_arg(args, void *);
    va_end(args);

    if ((request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC) && is_pty(fd))
    {
        if (request == TIOCMGET)
            *(int *)argument = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        return 0;
    }
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, argument);
}
