/*
 * Stand-in support for the serial devices: a pseudo-terminal has no modem lines, and Linux
 * answers their ioctls with ENOTTY, which Mono's SerialPort.Open takes as a failure (it only
 * lets EINVAL through, as older kernels answered). Preloaded into the program that opens the
 * stand-in devices (LD_PRELOAD), it answers those ioctls on a pseudo-terminal as a port with
 * no lines raised would; every other call goes to the C library unchanged.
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
    void *arg;
    int result;

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
