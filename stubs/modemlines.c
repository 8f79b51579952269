/*
 * Stand-in for a serial port's modem lines (not a driver): an LD_PRELOAD library for the serial
 * stand-in (stubs/serial.sh). Mono's SerialPort.Open sets DTR and RTS, which a pty refuses with
 * "Inappropriate ioctl for device"; here TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC succeed on it
 * (TIOCMGET reads no line set). Every other ioctl goes on unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...) {
	static int (*real_ioctl)(int, unsigned long, ...) = NULL;
	va_list ap;
	void *arg;
	int ret;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if(real_ioctl == NULL) {
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	}
	ret = real_ioctl(fd, request, arg);
	if((ret == -1) && (errno == ENOTTY || errno == EINVAL)) {
		switch(request) {
		case TIOCMGET:
			*(int *)arg = 0;
			return 0;
		case TIOCMSET:
		case TIOCMBIS:
		case TIOCMBIC:
			return 0;
		}
	}
	return ret;
}
