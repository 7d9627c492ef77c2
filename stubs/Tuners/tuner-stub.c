/*
 * Stand-in for the tuner hardware and the Windows device calls that reach it: the HID class driver
 * (HID.DLL: HidD_*), the device-interface lookup (SETUPAPI.dll: SetupDi*), and the kernel32 calls that
 * open and drive a device (CreateFileW, CreateEventW, DeviceIoControl). Under Mono the dllmaps in
 * Rokuonsan.exe.config send these imports here. Each unit below answers in the report format the
 * program's tuner class uses and keeps its state (band, frequency, light, VH7PC power/volume/preset),
 * so what a tuner reads back is what it set. Every change is written as a line to the file named by
 * ROKUONSAN_TUNER_LOG (default: tuner-stub.log in the current folder).
 *
 * Units (device number 0 of each; CreateFileW paths are \\?\tuner-stub#N):
 *   10C4:818A v0100  LRT-FMAM100U / RadioMate   17-byte reports: 1 band, 2 tune (Hz, big-endian),
 *                                                3 FM antenna, 4 status (busy, Hz, band, sync, strength, S/N)
 *   077D:627A v0001  radioSHARK, v0010 radioSHARK2, and 0000:0001..0004 PCA-RCU2, URA-0901, RDPC-101,
 *                    Thanko USB SW/FM/AM          8-byte report 0: byte 1 command (1 tune, 2 status
 *                                                request, 3 light), 2 band, 3 light, 4-7 Hz little-endian;
 *                                                status: 1 state, 2 stereo, 3 strength, 4-7 Hz
 *   VH7PC (interface 5C7D6A3E-...)               DeviceIoControl 0x222000 one remote command (big-endian),
 *                                                0x222004 the 32-byte status block (BCD)
 * Stations: FM every 0.5 MHz, AM every 9 kHz; there the strength is 60 and FM is stereo.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } guid_t;

static const guid_t hid_guid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
static const guid_t vh7pc_guid = { 0x5C7D6A3E, 0x2F4B, 0x4E8A, { 0x9C, 0x1D, 0x7B, 0x3E, 0x0F, 0x2A, 0x6D, 0x91 } };

enum { SI47XX, SIMPLE, VH7PC };

struct unit {
	const char *name;
	int protocol;
	uint16_t vid, pid, ver;
	/* state */
	int band;
	uint32_t freq;
	int light, antenna;
	int power, mute, volume, mode, preset, mono;
};

static struct unit units[] = {
	{ "LRT-FMAM100U/RadioMate", SI47XX, 0x10C4, 0x818A, 0x0100, 4, 520000 },
	{ "radioSHARK", SIMPLE, 0x077D, 0x627A, 0x0001, 4, 530000 },
	{ "radioSHARK2", SIMPLE, 0x077D, 0x627A, 0x0010, 4, 530000 },
	{ "PCA-RCU2", SIMPLE, 0x0000, 0x0001, 0x0000, 4, 522000 },
	{ "URA-0901", SIMPLE, 0x0000, 0x0002, 0x0000, 4, 522000 },
	{ "RDPC-101", SIMPLE, 0x0000, 0x0003, 0x0000, 4, 522000 },
	{ "Thanko-USB-SWFMAM", SIMPLE, 0x0000, 0x0004, 0x0000, 4, 520000 },
	{ "VH7PC", VH7PC, 0, 0, 0, 2, 76000000, 0, 0, 0, 0, 10, 0, 1, 0 },
};
#define UNITS ((int)(sizeof units / sizeof units[0]))
#define HANDLE_BASE 0x7A000

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259

static void record(const struct unit *u, const char *what)
{
	const char *path = getenv("ROKUONSAN_TUNER_LOG");
	FILE *f = fopen(path ? path : "tuner-stub.log", "a");
	if (!f) return;
	if (u->protocol == VH7PC)
		fprintf(f, "%ld %s %s power=%d mute=%d volume=%d mode=%d preset=%d band=%d freq=%u mono=%d\n", (long)time(NULL), u->name, what,
			u->power, u->mute, u->volume, u->mode, u->preset, u->band, u->freq, u->mono);
	else
		fprintf(f, "%ld %s %s band=%d freq=%u light=%d antenna=%d\n", (long)time(NULL), u->name, what, u->band, u->freq, u->light, u->antenna);
	fclose(f);
}

static int is_station(int band, uint32_t freq)
{
	if (band == 2) return freq % 500000 == 0;
	if (band == 4) return freq % 9000 == 0;
	return 0;
}

static struct unit *unit_of(void *handle)
{
	intptr_t n = (intptr_t)handle - HANDLE_BASE;
	if (n < 0 || n >= UNITS) { errno = ERROR_INVALID_HANDLE; return NULL; }
	return &units[n];
}

static void path_of(int n, uint16_t *out)
{
	char path[32];
	int i;
	snprintf(path, sizeof path, "\\\\?\\tuner-stub#%d", n);
	for (i = 0; path[i]; i++) out[i] = (uint16_t)path[i];
	out[i] = 0;
}

/* SETUPAPI: a device information set is just the class GUID */
void *SetupDiGetClassDevsW(const guid_t *guid, const uint16_t *enumerator, void *parent, uint32_t flags)
{
	guid_t *set = malloc(sizeof *set);
	*set = *guid;
	return set;
}

int SetupDiDestroyDeviceInfoList(void *set) { free(set); return 1; }

/* SP_DEVICE_INTERFACE_DATA: cbSize, InterfaceClassGuid (4), Flags (20), Reserved (24) = unit number */
int SetupDiEnumDeviceInterfaces(void *set, void *devinfo, const guid_t *guid, uint32_t index, uint8_t *data)
{
	int n;
	for (n = 0; n < UNITS; n++) {
		const guid_t *g = units[n].protocol == VH7PC ? &vh7pc_guid : &hid_guid;
		if (memcmp(g, guid, sizeof *g) == 0 && index-- == 0) {
			memcpy(data + 4, g, sizeof *g);
			*(uint32_t *)(data + 20) = 1; /* SPINT_ACTIVE */
			*(uintptr_t *)(data + 24) = (uintptr_t)n;
			return 1;
		}
	}
	errno = ERROR_NO_MORE_ITEMS;
	return 0;
}

/* SP_DEVICE_INTERFACE_DETAIL_DATA_W: cbSize, DevicePath at 4 */
int SetupDiGetDeviceInterfaceDetailW(void *set, const uint8_t *data, uint8_t *detail, uint32_t size, uint32_t *required, void *devinfo)
{
	uint16_t path[32];
	uint32_t len = 0, need;
	path_of((int)*(const uintptr_t *)(data + 24), path);
	while (path[len]) len++;
	need = 4 + (len + 1) * 2;
	if (required) *required = need;
	if (!detail || size < need) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
	memcpy(detail + 4, path, (len + 1) * 2);
	return 1;
}

/* KERNEL32 */
void *CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t flags, void *templ)
{
	uint16_t path[32];
	int n, i;
	for (n = 0; n < UNITS; n++) {
		path_of(n, path);
		for (i = 0; path[i] && path[i] == name[i]; i++) ;
		if (path[i] == 0 && name[i] == 0) return (void *)(intptr_t)(HANDLE_BASE + n);
	}
	errno = ERROR_FILE_NOT_FOUND;
	return (void *)(intptr_t)-1;
}

void *CreateEventW(void *security, int manualReset, int initialState, const uint16_t *name)
{
	static intptr_t next = 0x7B000;
	return (void *)next++;
}

/* HID.DLL */
void HidD_GetHidGuid(guid_t *guid) { *guid = hid_guid; }

/* HIDD_ATTRIBUTES: Size, VendorID, ProductID, VersionNumber */
uint8_t HidD_GetAttributes(void *handle, uint16_t *attributes)
{
	struct unit *u = unit_of(handle);
	if (!u || u->protocol == VH7PC) return 0;
	attributes[2] = u->vid;
	attributes[3] = u->pid;
	attributes[4] = u->ver;
	return 1;
}

uint8_t HidD_FlushQueue(void *handle) { return unit_of(handle) != NULL; }

uint8_t HidD_SetFeature(void *handle, const uint8_t *buff, uint32_t size)
{
	struct unit *u = unit_of(handle);
	if (!u || u->protocol == VH7PC) return 0;
	if (u->protocol == SI47XX) {
		if (size != 17) { errno = ERROR_INVALID_PARAMETER; return 0; }
		switch (buff[0]) {
		case 1: u->band = buff[1] ? buff[1] : 4; if (!buff[1]) u->freq = 520000; record(u, "band"); return 1;
		case 2: u->band = buff[1] ? buff[1] : 4;
			u->freq = (uint32_t)buff[2] << 24 | (uint32_t)buff[3] << 16 | (uint32_t)buff[4] << 8 | buff[5];
			record(u, "tune"); return 1;
		case 3: u->antenna = buff[1]; record(u, "antenna"); return 1;
		}
	} else {
		if (size != 8 || buff[0] != 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
		switch (buff[1]) {
		case 1: u->band = buff[2]; memcpy(&u->freq, buff + 4, 4); record(u, "tune"); return 1;
		case 2: return 1;
		case 3: u->light = buff[3]; record(u, "light"); return 1;
		}
	}
	errno = ERROR_INVALID_PARAMETER;
	return 0;
}

uint8_t HidD_GetFeature(void *handle, uint8_t *buff, uint32_t size)
{
	struct unit *u = unit_of(handle);
	int station;
	if (!u || u->protocol == VH7PC) return 0;
	station = is_station(u->band, u->freq);
	if (u->protocol == SI47XX) {
		if (size != 17 || buff[0] != 4) { errno = ERROR_INVALID_PARAMETER; return 0; }
		memset(buff + 1, 0, 16);
		buff[2] = u->freq >> 24; buff[3] = u->freq >> 16; buff[4] = u->freq >> 8; buff[5] = u->freq;
		buff[6] = u->band;
		buff[7] = station;
		buff[9] = station ? 60 : 5;
		buff[10] = station ? 30 : 1;
	} else {
		if (size != 8 || buff[0] != 0) { errno = ERROR_INVALID_PARAMETER; return 0; }
		memset(buff + 1, 0, 7);
		buff[1] = 0x01;
		buff[2] = station && u->band == 2;
		buff[3] = station ? 60 : 0;
		memcpy(buff + 4, &u->freq, 4);
	}
	return 1;
}

/* VH7PC: presets 1-20 are FM 76.0 MHz + 0.5 MHz steps, 21-40 AM 531 kHz + 9 kHz steps */
static void vh7pc_preset(struct unit *u, int preset)
{
	u->preset = preset;
	u->band = preset <= 20 ? 2 : 4;
	u->freq = preset <= 20 ? 76000000 + (uint32_t)(preset - 1) * 500000 : 531000 + (uint32_t)(preset - 21) * 9000;
}

static uint8_t bcd(int v) { return (uint8_t)((v / 10) << 4 | v % 10); }

static void vh7pc_command(struct unit *u, uint32_t command)
{
	uint32_t code = command & 0xFFFFFF00u, value = command & 0xFF;
	if (command == 0xB8020681) { u->power = 1; record(u, "power"); return; }
	if (command == 0xB8020680) { u->power = 0; record(u, "power"); return; }
	if (!u->power) return; /* a receiver that is off ignores the rest */
	switch (command) {
	case 0xB802009C: u->mute = !u->mute; record(u, "mute"); return;
	case 0xB8020118: if (u->mode == 0) { u->mono = !u->mono; record(u, "auto"); } return;
	case 0xB8020091: u->mode = 0; record(u, "mode"); return;
	case 0xB8020092: u->mode = 1; record(u, "mode"); return;
	case 0xB80201D2: u->mode = 2; record(u, "mode"); return;
	case 0xB8020095: u->mode = 3; record(u, "mode"); return;
	case 0xB8020093: u->mode = 4; record(u, "mode"); return;
	}
	if (code == 0xB8024D00 && value <= 50) { u->volume = value; record(u, "volume"); }
	if (code == 0xB8024C00 && value >= 1 && value <= 40 && u->mode == 0) { vh7pc_preset(u, value); record(u, "preset"); }
}

int DeviceIoControl(void *handle, uint32_t code, const uint8_t *in, uint32_t inSize, uint8_t *out, uint32_t outSize, uint32_t *returned, void *overlapped)
{
	struct unit *u = unit_of(handle);
	uint32_t shown;
	if (!u || u->protocol != VH7PC) { errno = ERROR_INVALID_HANDLE; return 0; }
	if (code == 0x222000 && inSize >= 4) {
		vh7pc_command(u, (uint32_t)in[0] << 24 | (uint32_t)in[1] << 16 | (uint32_t)in[2] << 8 | in[3]);
		if (outSize >= 4) { memcpy(out, in, 4); *returned = 4; } else *returned = 0;
		return 1;
	}
	if (code == 0x222004 && outSize >= 32) {
		memset(out, 0, 32);
		out[11] = (uint8_t)u->mode;
		out[12] = bcd(u->volume);
		out[13] = !u->power ? 0x02 : u->mute ? 0x03 : 0x01;
		out[17] = bcd(u->preset);
		shown = u->band == 2 ? u->freq / 100000 : u->freq / 1000; /* FM in 100 kHz, AM in kHz */
		out[20] = bcd((int)(shown / 100));
		out[21] = bcd((int)(shown % 100));
		out[22] = u->band == 2 ? 0x00 : 0x01;
		out[23] = (uint8_t)u->mono;
		*returned = 32;
		return 1;
	}
	errno = ERROR_INVALID_PARAMETER;
	return 0;
}
