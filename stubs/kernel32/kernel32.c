/* Stand-in for Windows' kernel32: the serial-port and timer calls of SerialInterface
 * (SerialPort.cs, Timer.cs) and the drive calls of MPT3Configurator (Registration.cs),
 * for running under Mono on Linux. A handle is a file descriptor; errors are errno values. */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

typedef struct {
	uint32_t DCBlength, BaudRate, Flags;
	uint16_t wReserved, XonLim, XoffLim;
	uint8_t ByteSize, Parity, StopBits, XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
	uint16_t wReserved1;
} DCB;
typedef struct {
	uint32_t ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant;
	uint32_t WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant;
} COMMTIMEOUTS;
typedef struct { uint32_t Flags, cbInQue, cbOutQue; } COMSTAT;

static __thread uint32_t last_error;
static COMMTIMEOUTS timeouts[1024];
static const struct { uint32_t baud; speed_t speed; } speeds[] = {
	{ 110, B110 }, { 300, B300 }, { 600, B600 }, { 1200, B1200 }, { 2400, B2400 },
	{ 4800, B4800 }, { 9600, B9600 }, { 19200, B19200 }, { 38400, B38400 },
	{ 57600, B57600 }, { 115200, B115200 } };

static int ok (int r) {
	if (r < 0) {
		last_error = errno;
		return 0;
	}
	return 1;
}

static int64_t now_ms (void) {
	struct timespec t;
	clock_gettime (CLOCK_MONOTONIC, &t);
	return (int64_t)t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

intptr_t CreateFile (const char *name, uint32_t access, uint32_t share, void *sa, uint32_t disposition, uint32_t flags, void *template) {
	struct termios t;
	int fd = open (name, O_RDWR | O_NOCTTY);
	if (fd >= 1024) {
		close (fd);
		fd = -1;
		errno = EMFILE;
	}
	if (!ok (fd) || !ok (tcgetattr (fd, &t))) {
		if (fd >= 0)
			close (fd);
		return -1;
	}
	cfmakeraw (&t);
	t.c_cflag |= CLOCAL | CREAD;
	tcsetattr (fd, TCSANOW, &t);
	memset (&timeouts[fd], 0, sizeof timeouts[fd]);
	return fd;
}

int CloseHandle (intptr_t h) {
	return ok (close (h));
}

int SetupComm (intptr_t h, int in_queue, int out_queue) {
	struct termios t;
	return ok (tcgetattr (h, &t));
}

int GetCommState (intptr_t h, DCB *dcb) {
	struct termios t;
	if (!ok (tcgetattr (h, &t)))
		return 0;
	memset (dcb, 0, sizeof *dcb);
	dcb->DCBlength = sizeof *dcb;
	dcb->Flags = 1;
	for (unsigned i = 0; i < sizeof speeds / sizeof speeds[0]; i++)
		if (speeds[i].speed == cfgetospeed (&t))
			dcb->BaudRate = speeds[i].baud;
	dcb->ByteSize = (t.c_cflag & CSIZE) == CS5 ? 5 : (t.c_cflag & CSIZE) == CS6 ? 6 : (t.c_cflag & CSIZE) == CS7 ? 7 : 8;
	dcb->Parity = !(t.c_cflag & PARENB) ? 0 : (t.c_cflag & PARODD) ? 1 : 2;
	dcb->StopBits = (t.c_cflag & CSTOPB) ? 2 : 0;
	return 1;
}

int SetCommState (intptr_t h, const DCB *dcb) {
	static const tcflag_t sizes[] = { CS5, CS6, CS7, CS8 };
	struct termios t;
	unsigned i;
	if (!ok (tcgetattr (h, &t)))
		return 0;
	for (i = 0; i < sizeof speeds / sizeof speeds[0] && speeds[i].baud != dcb->BaudRate; i++)
		;
	if (i == sizeof speeds / sizeof speeds[0] || dcb->ByteSize < 5 || dcb->ByteSize > 8) {
		last_error = EINVAL;
		return 0;
	}
	cfsetispeed (&t, speeds[i].speed);
	cfsetospeed (&t, speeds[i].speed);
	t.c_cflag &= ~(CSIZE | PARENB | PARODD | CSTOPB);
	t.c_cflag |= sizes[dcb->ByteSize - 5];
	if (dcb->Parity == 1 || dcb->Parity == 2)
		t.c_cflag |= dcb->Parity == 1 ? PARENB | PARODD : PARENB;
	if (dcb->StopBits != 0)
		t.c_cflag |= CSTOPB;
	if (tcsetattr (h, TCSANOW, &t) == 0)
		return 1;
	/* A pseudo-terminal has no parity: it may drop PARENB, which glibc reports as EINVAL. */
	t.c_cflag &= ~PARENB;
	return ok (errno == EINVAL ? tcsetattr (h, TCSANOW, &t) : -1);
}

int SetCommTimeouts (intptr_t h, const COMMTIMEOUTS *t) {
	if (h < 0 || h >= 1024 || fcntl (h, F_GETFD) < 0) {
		last_error = EBADF;
		return 0;
	}
	timeouts[h] = *t;
	return 1;
}

/* Win32 semantics: the read ends when the buffer is full, when ReadIntervalTimeout ms pass
 * between two bytes (counted from the first byte), or after ReadTotalTimeoutConstant +
 * ReadTotalTimeoutMultiplier * count ms; a timeout that is 0 is not used. */
int ReadFile (intptr_t h, uint8_t *buffer, int count, int *read_count, void *overlapped) {
	COMMTIMEOUTS *t = &timeouts[h >= 0 && h < 1024 ? h : 0];
	int64_t total = (int64_t)t->ReadTotalTimeoutMultiplier * count + t->ReadTotalTimeoutConstant;
	int64_t end = now_ms () + total;
	struct pollfd p = { (int)h, POLLIN, 0 };
	*read_count = 0;
	while (*read_count < count) {
		int64_t wait = total ? end - now_ms () : -1;
		if (total && wait <= 0)
			break;
		if (t->ReadIntervalTimeout && *read_count > 0 && (wait < 0 || t->ReadIntervalTimeout < wait))
			wait = t->ReadIntervalTimeout;
		int r = poll (&p, 1, (int)wait);
		if (r < 0 && errno == EINTR)
			continue;
		if (!ok (r))
			return 0;
		if (r == 0)
			break;
		ssize_t n = read (h, buffer + *read_count, count - *read_count);
		if (n < 0 && (errno == EINTR || errno == EAGAIN))
			continue;
		if (!ok (n))
			return 0;
		if (n == 0)
			break;
		*read_count += n;
	}
	return 1;
}

int WriteFile (intptr_t h, const uint8_t *buffer, int count, int *written, void *overlapped) {
	*written = 0;
	while (*written < count) {
		ssize_t n = write (h, buffer + *written, count - *written);
		if (n < 0 && errno == EINTR)
			continue;
		if (!ok (n))
			return 0;
		*written += n;
	}
	return 1;
}

/* 1 TxAbort, 2 RxAbort, 4 TxClear, 8 RxClear */
int PurgeComm (intptr_t h, int flags) {
	if ((flags & 10) && !ok (tcflush (h, TCIFLUSH)))
		return 0;
	return !(flags & 5) || ok (tcflush (h, TCOFLUSH));
}

/* Linux reports no line errors here, so the error flags are always 0. */
int ClearCommError (intptr_t h, uint32_t *errors, COMSTAT *stat) {
	int in = 0, out = 0;
	if (!ok (ioctl (h, FIONREAD, &in)) || !ok (ioctl (h, TIOCOUTQ, &out)))
		return 0;
	*errors = 0;
	if (stat) {
		stat->Flags = 0;
		stat->cbInQue = in;
		stat->cbOutQue = out;
	}
	return 1;
}

/* A pseudo-terminal has no modem lines: the ioctl fails with ENOTTY/EINVAL and the call
 * succeeds without effect. */
static int no_lines (void) {
	return errno == ENOTTY || errno == EINVAL;
}

/* 3 SETRTS, 4 CLRRTS, 5 SETDTR, 6 CLRDTR */
int EscapeCommFunction (intptr_t h, uint32_t function) {
	int bits = function == 3 || function == 4 ? TIOCM_RTS : TIOCM_DTR;
	if (function < 3 || function > 6) {
		last_error = EINVAL;
		return 0;
	}
	if (ioctl (h, function == 3 || function == 5 ? TIOCMBIS : TIOCMBIC, &bits) < 0 && !no_lines ())
		return ok (-1);
	return 1;
}

/* Win32 bits: 0x10 CTS, 0x20 DSR, 0x40 RING, 0x80 RLSD (carrier detect); none on a pty. */
int GetCommModemStatus (intptr_t h, uint32_t *status) {
	int bits = 0;
	if (ioctl (h, TIOCMGET, &bits) < 0 && !no_lines ())
		return ok (-1);
	*status = (bits & TIOCM_CTS ? 0x10 : 0) | (bits & TIOCM_DSR ? 0x20 : 0) | (bits & TIOCM_RI ? 0x40 : 0) | (bits & TIOCM_CD ? 0x80 : 0);
	return 1;
}

uint32_t GetLastError (void) {
	return last_error;
}

/* Only FORMAT_MESSAGE_FROM_SYSTEM is used: the errno text, as ANSI (UTF-8 under Mono). */
int FormatMessage (int flags, void *source, int message_id, int language_id, char *buffer, int size, void *arguments) {
	int n = snprintf (buffer, size, "%s", strerror (message_id));
	return n < size ? n : size - 1;
}

int QueryPerformanceFrequency (int64_t *frequency) {
	*frequency = 1000000000;
	return 1;
}

int QueryPerformanceCounter (int64_t *counter) {
	struct timespec t;
	clock_gettime (CLOCK_MONOTONIC, &t);
	*counter = (int64_t)t.tv_sec * 1000000000 + t.tv_nsec;
	return 1;
}

/* Linux has no drive letters: no drives, and no volume information. */
uint32_t GetLogicalDrives (void) {
	return 0;
}

uint32_t GetDriveType (const char *root) {
	return 1;
}

int GetVolumeInformation (const char *root, char *name, uint32_t name_size, uint32_t *serial, uint32_t *max_length, uint32_t *flags, char *fs_name, uint32_t fs_size) {
	last_error = ENOENT;
	return 0;
}
