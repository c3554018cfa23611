/* Stand-in for a serial adapter's modem-control lines, so that Mono's SerialPort works on the
 * scanner stand-in's pseudo-terminal (preload it: LD_PRELOAD=stubs/scanner/ioctlshim.so).
 * - A pseudo-terminal has no DTR/RTS, so SerialPort.Open fails there with "Inappropriate ioctl
 *   for device". ioctl answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with success when the real
 *   call fails; TIOCMGET then reports DTR, RTS, CTS, DSR and CD as on.
 * - Mono's ReadExisting waits in poll, without a timeout, until a byte arrives; a serial port
 *   answers at once, with nothing when nothing came, and the providers' read loops rely on that.
 *   A poll for input on one non-blocking terminal, without a timeout, while nothing is waiting,
 *   is answered "ready", so the read that follows returns 0 bytes.
 * Every other call is passed through unchanged.
 * Build: gcc -shared -fPIC -o stubs/scanner/ioctlshim.so stubs/scanner/ioctlshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int (*real_ioctl)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    return result;
}

int poll(struct pollfd *fds, nfds_t nfds, int timeout)
{
    static int (*real_poll)(struct pollfd *, nfds_t, int);
    int waiting;
    if (!real_poll)
        real_poll = (int (*)(struct pollfd *, nfds_t, int))dlsym(RTLD_NEXT, "poll");
    if (nfds == 1 && timeout < 0 && fds[0].events == POLLIN && isatty(fds[0].fd)
        && (fcntl(fds[0].fd, F_GETFL) & O_NONBLOCK) && ioctl(fds[0].fd, FIONREAD, &waiting) == 0
        && waiting == 0) {
        fds[0].revents = POLLIN;
        return 1;
    }
    return real_poll(fds, nfds, timeout);
}
