/*
 * Stand-in for Windows' setupapi.dll (SetupAPI and the configuration manager), built as libsetupapi.so
 * for Mono on machines without Windows or real devices. Only the functions that Native calls.
 *
 * The devices live in the text file named by the environment variable DEVICESHUTTER_DEVICES,
 * one device a line:  CLASS-GUID STATE DEVICE-ID DESCRIPTION...   (STATE 1 enabled, 0 disabled)
 * A device information set holds the devices of one class; a state change is written into the file in place.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_SETS 64
#define LINE_SIZE 1024
#define CR_SUCCESS 0x00
#define CR_BUFFER_SMALL 0x1A
#define CR_NO_SUCH_VALUE 0x25
#define CM_DRP_DEVICEDESC 13
#define DIF_PROPERTYCHANGE 0x12
#define DICS_ENABLE 1
#define DICS_DISABLE 2
#define REG_SZ 1

typedef struct { unsigned int Data1; unsigned short Data2, Data3; unsigned char Data4[8]; } GUID;
typedef struct { int cbSize; GUID ClassGuid; unsigned int DevInst; void *Reserved; } SP_DEVINFO_DATA;
typedef struct { int cbSize; GUID ClassGuid; void *RemoteMachineHandle; } SP_DEVINFO_LIST_DETAIL_DATA;
typedef struct { int cbSize; int InstallFunction; int StateChange; int Scope; int HwProfile; } SP_PROPCHANGE_PARAMS;

typedef struct { char id[LINE_SIZE]; char description[LINE_SIZE]; } DEVICE;
typedef struct { int used; GUID guid; char guidText[37]; int count; DEVICE *devices; SP_PROPCHANGE_PARAMS params; } DEVICE_SET;

static DEVICE_SET sets[MAX_SETS];

/* Splits "GUID STATE ID DESCRIPTION" in place; returns 0 for a line that is no device. */
static int parse_line(char *line, char **guid, char **state, char **id, char **description)
{
    line[strcspn(line, "\r\n")] = '\0';
    *guid = strtok(line, " ");
    *state = strtok(NULL, " ");
    *id = strtok(NULL, " ");
    *description = strtok(NULL, "");
    if (*description == NULL) *description = "";
    return *id != NULL;
}

static DEVICE_SET *get_set(void *deviceInfoSet)
{
    long slot = (long)deviceInfoSet - 1;
    return slot >= 0 && slot < MAX_SETS && sets[slot].used ? &sets[slot] : NULL;
}

/* A devInst names the set (high bits) and the device in it (low bits, from 1). */
static DEVICE *find_device(unsigned int devInst, DEVICE_SET **set)
{
    unsigned int slot = devInst >> 16, index = devInst & 0xFFFF;
    if (slot >= MAX_SETS || !sets[slot].used || index == 0 || index > (unsigned int)sets[slot].count) return NULL;
    if (set) *set = &sets[slot];
    return &sets[slot].devices[index - 1];
}

/* Writes the device's STATE character in place in the device file. */
static void set_state(DEVICE_SET *set, DEVICE *device, char state)
{
    const char *path = getenv("DEVICESHUTTER_DEVICES");
    FILE *f = path ? fopen(path, "r+") : NULL;
    char line[LINE_SIZE], *guid, *st, *id, *description;
    long start;
    if (!f) return;
    for (start = ftell(f); fgets(line, sizeof line, f); start = ftell(f)) {
        if (parse_line(line, &guid, &st, &id, &description)
            && strcasecmp(guid, set->guidText) == 0 && strcmp(id, device->id) == 0) {
            fseek(f, start + (st - line), SEEK_SET);
            fputc(state, f);
            break;
        }
    }
    fclose(f);
}

void *SetupDiGetClassDevs(GUID *classGuid, void *enumerator, void *hwndParent, int flags)
{
    const char *path = getenv("DEVICESHUTTER_DEVICES");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[LINE_SIZE], *guid, *state, *id, *description;
    int slot;
    for (slot = 0; slot < MAX_SETS && sets[slot].used; slot++);
    if (slot == MAX_SETS) {
        if (f) fclose(f);
        return (void *)(long)-1;
    }
    DEVICE_SET *set = &sets[slot];
    memset(set, 0, sizeof *set);
    set->used = 1;
    set->guid = *classGuid;
    snprintf(set->guidText, sizeof set->guidText, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x",
             classGuid->Data1, classGuid->Data2, classGuid->Data3, classGuid->Data4[0], classGuid->Data4[1],
             classGuid->Data4[2], classGuid->Data4[3], classGuid->Data4[4], classGuid->Data4[5],
             classGuid->Data4[6], classGuid->Data4[7]);
    while (f && fgets(line, sizeof line, f)) {
        if (!parse_line(line, &guid, &state, &id, &description) || strcasecmp(guid, set->guidText) != 0) continue;
        set->devices = realloc(set->devices, (set->count + 1) * sizeof(DEVICE));
        snprintf(set->devices[set->count].id, LINE_SIZE, "%s", id);
        snprintf(set->devices[set->count].description, LINE_SIZE, "%s", description);
        set->count++;
    }
    if (f) fclose(f);
    return (void *)(long)(slot + 1);
}

int SetupDiGetDeviceInfoListDetail(void *deviceInfoSet, SP_DEVINFO_LIST_DETAIL_DATA *detail)
{
    DEVICE_SET *set = get_set(deviceInfoSet);
    if (!set) return 0;
    detail->ClassGuid = set->guid;
    detail->RemoteMachineHandle = NULL;
    return 1;
}

int SetupDiEnumDeviceInfo(void *deviceInfoSet, int memberIndex, SP_DEVINFO_DATA *data)
{
    DEVICE_SET *set = get_set(deviceInfoSet);
    if (!set || memberIndex < 0 || memberIndex >= set->count) return 0;
    data->ClassGuid = set->guid;
    data->DevInst = ((unsigned int)(set - sets) << 16) | (unsigned int)(memberIndex + 1);
    return 1;
}

int CM_Get_Device_ID_Ex(unsigned int devInst, char *buffer, int bufferLen, int flags, void *machine)
{
    DEVICE *device = find_device(devInst, NULL);
    if (!device) return CR_NO_SUCH_VALUE;
    if ((int)strlen(device->id) >= bufferLen) return CR_BUFFER_SMALL;
    strcpy(buffer, device->id);
    return CR_SUCCESS;
}

int CM_Get_DevNode_Registry_Property(unsigned int devInst, unsigned int property, int *regDataType,
                                     char *buffer, unsigned int *length, unsigned int flags)
{
    DEVICE *device = find_device(devInst, NULL);
    unsigned int needed;
    if (!device || property != CM_DRP_DEVICEDESC) return CR_NO_SUCH_VALUE;
    needed = strlen(device->description) + 1;
    *regDataType = REG_SZ;
    if (buffer == NULL || *length < needed) {
        *length = needed;
        return CR_BUFFER_SMALL;
    }
    strcpy(buffer, device->description);
    *length = needed;
    return CR_SUCCESS;
}

int SetupDiSetClassInstallParams(void *deviceInfoSet, SP_DEVINFO_DATA *data, SP_PROPCHANGE_PARAMS *params, int size)
{
    DEVICE_SET *set = get_set(deviceInfoSet);
    if (!set || params == NULL || size < (int)sizeof *params) return 0;
    set->params = *params;
    return 1;
}

int SetupDiCallClassInstaller(unsigned int installFunction, void *deviceInfoSet, SP_DEVINFO_DATA *data)
{
    DEVICE_SET *set;
    DEVICE *device = find_device(data->DevInst, &set);
    if (!device || set != get_set(deviceInfoSet) || installFunction != DIF_PROPERTYCHANGE) return 0;
    if (set->params.StateChange == DICS_ENABLE) set_state(set, device, '1');
    else if (set->params.StateChange == DICS_DISABLE) set_state(set, device, '0');
    return 1;
}

int SetupDiDestroyDeviceInfoList(void *deviceInfoSet)
{
    DEVICE_SET *set = get_set(deviceInfoSet);
    if (!set) return 0;
    free(set->devices);
    set->used = 0;
    return 1;
}
