/*
 * Stand-in for the Windows API DLLs (KERNEL32, USER32, ADVAPI32) that the program and DorteRa call
 * through DllImport. Under Mono the dllmaps in Rokuonsan.exe.config and DorteRa.dll.config send those
 * imports here. Nothing acts on this machine: power requests (ExitWindowsEx) and keep-awake requests
 * are written as lines to the file named by ROKUONSAN_WINAPI_LOG (default: winapi-stub.log in the
 * current folder), and global hot keys are accepted but never fire (no Windows message loop sends
 * WM_HOTKEY here).
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>
#include <time.h>

static void record(const char *what, unsigned a, unsigned b)
{
	const char *path = getenv("ROKUONSAN_WINAPI_LOG");
	FILE *f = fopen(path ? path : "winapi-stub.log", "a");
	if (!f) return;
	fprintf(f, "%ld %s %u %u\n", (long)time(NULL), what, a, b);
	fclose(f);
}

static uint32_t execution_state = 0;

/* KERNEL32 */
uint32_t SetThreadExecutionState(uint32_t flags)
{
	uint32_t previous = execution_state;
	execution_state = flags;
	return previous == 0 ? 0x80000000u : previous;
}
void *GetCurrentProcess(void) { return (void *)(intptr_t)-1; }
uint32_t GetLastError(void) { return 0; }
int CloseHandle(void *handle) { return 1; }

/* ADVAPI32: the shutdown privilege is always granted */
int OpenProcessToken(void *process, uint32_t access, void **token) { *token = (void *)(intptr_t)1; return 1; }
int LookupPrivilegeValueW(const uint16_t *system, const uint16_t *name, void *luid) { return 1; }
int AdjustTokenPrivileges(void *token, int disableAll, void *state, uint32_t length, void *previous, uint32_t *returnLength) { return 1; }

/* USER32 */
int ExitWindowsEx(uint32_t flags, uint32_t reason) { record("ExitWindowsEx", flags, reason); return 1; }
int RegisterHotKey(void *window, int id, int modifiers, int key) { return 1; }
int UnregisterHotKey(void *window, int id) { return 1; }
