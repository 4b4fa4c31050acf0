/* Preloaded into Mono (LD_PRELOAD) so that its SerialPort can use the stand-in SmartRele's
   pseudo-terminal with CommForm unchanged: a pty refuses the modem-line ioctls that Mono sends
   on Open (RTS, DTR), here answered as done; and Mono's ReadExisting polls with no timeout even
   when nothing is buffered, here answered at once, so that it returns "" as .NET does. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int (*RealIoctl)(int, unsigned long, ...);
static int (*RealPoll)(struct pollfd *, nfds_t, int);

int ioctl(int Fd, unsigned long Request, ...)
{
  if (!RealIoctl) RealIoctl = dlsym(RTLD_NEXT, "ioctl");
  va_list Args;
  va_start(Args, Request);
  void *Arg = va_arg(Args, void *);
  va_end(Args);

  int Result = RealIoctl(Fd, Request, Arg);
  if (Result < 0 && errno == ENOTTY && isatty(Fd) &&
      (Request == TIOCMGET || Request == TIOCMSET || Request == TIOCMBIS || Request == TIOCMBIC))
  {
    if (Request == TIOCMGET) *(int *)Arg = 0;
    return 0;
  }
  return Result;
}

int poll(struct pollfd *Fds, nfds_t Count, int Timeout)
{
  if (!RealPoll) RealPoll = dlsym(RTLD_NEXT, "poll");
  if (!RealIoctl) RealIoctl = dlsym(RTLD_NEXT, "ioctl");
  int Pending;
  if (Count == 1 && Timeout < 0 && Fds[0].events == POLLIN && isatty(Fds[0].fd) &&
      RealIoctl(Fds[0].fd, FIONREAD, &Pending) == 0 && Pending == 0)
  {
    Fds[0].revents = POLLIN;
    return 1;
  }
  return RealPoll(Fds, Count, Timeout);
}
