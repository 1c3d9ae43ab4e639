/* Part of the label printer's stand-in (stubs/printer): Mono's SerialPort.Open asks the line for
   its modem signals (TIOCMGET), which the stand-in's pseudo-terminal refuses. Preloaded into mono,
   this answers that refusal with no signals raised and leaves every other call as it was. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	result = real(fd, request, arg);
	if (result < 0 && request == TIOCMGET && errno == ENOTTY) {
		*(int *)arg = 0;
		return 0;
	}
	return result;
}
