/* Stand-in (see README): the few Windows user32 calls the Workbench P/Invokes, for Mono on Linux.
 * RegisterWindowMessage hands out one id per string (0xC000 upwards, names compared without case,
 * as Windows does) for the life of the process. PostMessage/SendMessage reach no window here:
 * Mono's Windows Forms has no Win32 window handles, so they deliver nothing (PostMessage returns 0,
 * as a failed post does; SendMessage returns 0, what an unhandled message returns). */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FIRST_ID 0xC000u
#define LAST_ID 0xFFFFu

static char *names[LAST_ID - FIRST_ID + 1];
static unsigned count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

unsigned RegisterWindowMessage(const char *name)
{
	unsigned i, id = 0;
	if (name == NULL || *name == '\0')
		return 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < count && id == 0; i++)
		if (strcasecmp(names[i], name) == 0)
			id = FIRST_ID + i;
	if (id == 0 && count <= LAST_ID - FIRST_ID && (names[count] = strdup(name)) != NULL)
		id = FIRST_ID + count++;
	pthread_mutex_unlock(&lock);
	return id;
}

int PostMessage(void *hwnd, unsigned msg, void *wparam, void *lparam)
{
	return 0;
}

long SendMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
	return 0;
}
