/* Stand-in for the main program's window that YoutubeAPIWrapper talks to through User32.dll
 * (FindWindow, SendMessage): under Mono, <dllmap> sends both spellings User32.dll and User32.Dll here.
 * FindWindow finds the one window; SendMessage to it prints the message id and, for WM_COPYDATA, the
 * id and arguments string of the payload, one line per message, to $USER32STUB_LOG or else to stdout.
 * Build: gcc -shared -fPIC -o libuser32stub.so user32stub.c */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define WM_COPYDATA 0x004A
#define WINDOW ((void *)0xC0FFEE)

typedef struct { uintptr_t dwData; uint32_t cbData; void *lpData; } COPYDATASTRUCT;
typedef struct { int32_t id; char arguments[256]; } YoutubeMessageData;

static FILE *open_log(void) {
	const char *path = getenv("USER32STUB_LOG");
	return path && *path ? fopen(path, "a") : stdout;
}

static void close_log(FILE *log) {
	if (log == stdout) fflush(log);
	else if (log) fclose(log);
}

void *FindWindow(const char *className, const char *windowName) {
	FILE *log = open_log();
	if (log) fprintf(log, "FindWindow class=%s title=%s\n", className ? className : "", windowName ? windowName : "");
	close_log(log);
	return WINDOW;
}

intptr_t SendMessage(void *hWnd, int msg, int wParam, intptr_t lParam) {
	if (hWnd != WINDOW) return 0;
	FILE *log = open_log();
	if (!log) return 0;
	fprintf(log, "SendMessage msg=0x%X wParam=0x%X", (unsigned)msg, (unsigned)wParam);
	const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;
	if (msg == WM_COPYDATA && cds && cds->lpData && cds->cbData >= sizeof(int32_t)) {
		const YoutubeMessageData *data = cds->lpData;
		size_t max = cds->cbData - sizeof(int32_t);
		if (max > sizeof data->arguments) max = sizeof data->arguments;
		fprintf(log, " id=%d arguments=%.*s", data->id, (int)strnlen(data->arguments, max), data->arguments);
	}
	fputc('\n', log);
	close_log(log);
	return 1;
}
