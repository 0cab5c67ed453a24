/* Stand-in for msvcrt.dll, the Windows C runtime, off Windows: only the _time64 that Module1 imports, through C's time(). */
#include <stdint.h>
#include <time.h>

int64_t _time64(int64_t *timer) {
	int64_t now = (int64_t)time(NULL);
	if (timer != NULL) {
		*timer = now;
	}
	return now;
}
