/*
 * Stand-in for the native Bluetooth SDK (iBT_C++_SDK.dll) that src/iBtAudioSdkImports.cs loads:
 * start and stop, the paired devices and their profiles, reservations and the SDP records; the
 * profiles' commands are in ibt_hfp.c and ibt_map.c. It drives no radio: the devices and the
 * phone's data come from the text file that IBT_STUB_DATA names (see stubs/sample.txt for how it
 * reads), and events reach the caller's callback at once, on the calling thread.
 */
#include <inttypes.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "ibt_sdk.h"

stub_state g;

static void load_device(const char *line)
{
    stub_device *d = &g.devices[g.device_count];
    char profiles[128];
    int name = 0;

    if (g.device_count == MAX_DEVICES ||
        sscanf(line, "%" SCNx64 " %" SCNu32 " %127s %n", &d->info.address, &d->info.ManufacturerId, profiles, &name) < 3)
    {
        return;
    }
    strncpy(d->info.deviceName, line + name, 80);
    d->info.deviceName[strcspn(d->info.deviceName, "\r\n")] = '\0';
    for (char *p = strtok(profiles, ","); p != NULL && d->profile_count < MAX_PROFILES; p = strtok(NULL, ","))
    {
        d->profiles[d->profile_count++] = (uint32_t)strtoul(p, NULL, 16);
    }
    g.device_count++;
}

static void load_entry(const char *line)
{
    stub_entry *e = &g.phonebook[g.phonebook_count];

    if (g.phonebook_count < MAX_PHONEBOOK && sscanf(line, "%" SCNu32 " %32s", &e->index, e->number) == 2)
    {
        g.phonebook_count++;
    }
}

static void load(const char *path)
{
    FILE *f = path != NULL ? fopen(path, "r") : NULL;
    char line[512];
    char kind[16];
    int rest = 0;

    if (f == NULL)
    {
        return;
    }
    while (fgets(line, sizeof line, f) != NULL)
    {
        if (sscanf(line, "%15s %n", kind, &rest) < 1 || kind[0] == '#')
        {
            continue;
        }
        if (strcmp(kind, "device") == 0)
        {
            load_device(line + rest);
        }
        else if (strcmp(kind, "phonebook") == 0)
        {
            load_entry(line + rest);
        }
        else if (strcmp(kind, "ringing") == 0)
        {
            sscanf(line + rest, "%32s", g.ringing);
        }
        else if (strcmp(kind, "message") == 0)
        {
            map_load_message(line + rest);
        }
    }
    fclose(f);
}

static stub_device *find_device(uint64_t address)
{
    for (int i = 0; i < g.device_count; i++)
    {
        if (g.devices[i].info.address == address)
        {
            return &g.devices[i];
        }
    }
    return NULL;
}

static int find_profile(const stub_device *d, uint32_t type)
{
    for (int i = 0; i < d->profile_count; i++)
    {
        if (d->profiles[i] == type)
        {
            return i;
        }
    }
    return -1;
}

int32_t connect_profile(stub_device **connection, uint32_t type)
{
    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    if (*connection != NULL)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    for (int i = 0; i < g.device_count; i++)
    {
        int p = find_profile(&g.devices[i], type);
        if (p >= 0 && g.devices[i].reserved[p] > 0)
        {
            *connection = &g.devices[i];
            return ERR_NONE;
        }
    }
    return ERR_PRF_NOT_RESERVED;
}

int32_t connected(const stub_device *connection)
{
    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    return connection != NULL ? ERR_NONE : ERR_DEV_NOT_RDY;
}

int32_t send_prf_event(const stub_device *device, uint32_t profile, int32_t code, const char *text)
{
    ibt_event e = { 0 };

    e.prfEvt.devUid = device->info.address;
    e.prfEvt.prfInstId = profile;
    e.prfEvt.evtCode = code;
    if (text != NULL)
    {
        e.prfEvt.dataType = MAP_MCE_STRING;
        e.prfEvt.data.size = (uint32_t)strlen(text);
        e.prfEvt.data.data = text;
    }
    g.callback(EVENT_PRFINST, e);
    return ERR_NONE;
}

int32_t iBTProfileInitialize(ibt_callback callback, uint32_t timeout)
{
    (void)timeout;
    if (g.callback != NULL)
    {
        return ERR_INIT_FAIL;
    }
    memset(&g, 0, sizeof g);
    g.callback = callback;
    load(getenv("IBT_STUB_DATA"));
    for (int i = 0; i < g.device_count; i++)
    {
        ibt_event e = { 0 };
        e.devEvt.evtCode = DEV_EVT_ADDED;
        e.devEvt.devUid = g.devices[i].info.address;
        g.callback(EVENT_DEV, e);
    }
    return ERR_NONE;
}

int32_t iBTProfileUninitialize(void)
{
    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    memset(&g, 0, sizeof g);
    return ERR_NONE;
}

int32_t iBTProfileGetDeviceList(uint64_t address, const ibt_prf_list *filter, ibt_device **list, uint32_t *count)
{
    static ibt_device found[MAX_DEVICES];

    (void)address;
    *list = found;
    *count = 0;
    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    for (int i = 0; i < g.device_count; i++)
    {
        int match = filter->number == 0;
        for (uint32_t j = 0; j < filter->number && !match; j++)
        {
            match = find_profile(&g.devices[i], filter->prf[j]) >= 0;
        }
        if (match)
        {
            found[(*count)++] = g.devices[i].info;
        }
    }
    return ERR_NONE;
}

int32_t iBTProfileGetDeviceProfileList(uint64_t address, ibt_prf_inst **list, uint32_t *count)
{
    static ibt_prf_inst found[MAX_PROFILES];
    stub_device *d = find_device(address);

    *list = found;
    *count = 0;
    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    if (d == NULL)
    {
        return ERR_UNKNOWN_DEV;
    }
    for (int i = 0; i < d->profile_count; i++)
    {
        found[i].address = address;
        found[i].type = d->profiles[i];
        found[i].reserved = d->reserved[i];
    }
    *count = (uint32_t)d->profile_count;
    return ERR_NONE;
}

/* Finds the device and the reservation count of its profile, or says why there is none. */
static int32_t reservation(uint64_t address, uint32_t type, stub_device **device, int **count)
{
    stub_device *d = *device = find_device(address);
    int i;

    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    if (d == NULL)
    {
        return ERR_UNKNOWN_DEV;
    }
    if ((i = find_profile(d, type)) < 0)
    {
        return ERR_PRF_NA;
    }
    *count = &d->reserved[i];
    return ERR_NONE;
}

int32_t iBTProfileReserveProfile(uint64_t address, uint32_t type)
{
    stub_device *d;
    int *count;
    int32_t err = reservation(address, type, &d, &count);

    if (err == ERR_NONE)
    {
        (*count)++;
    }
    return err;
}

int32_t iBTProfileReleaseProfile(uint64_t address, uint32_t type)
{
    stub_device *d;
    int *count;
    int32_t err = reservation(address, type, &d, &count);

    if (err != ERR_NONE)
    {
        return err;
    }
    if (*count == 0)
    {
        return ERR_PRF_NOT_RESERVED;
    }
    if (--*count == 0)
    {
        ibt_event e = { 0 };
        hfp_released(d, type);
        map_released(d, type);
        e.prfRel.devUid = address;
        e.prfRel.prfInst = type;
        g.callback(EVENT_PRFINSTREL, e);
    }
    return ERR_NONE;
}

/* Adds or removes one of the SDP records that the stand-in keeps. */
static int32_t sdp_record(int *record, int add)
{
    if (g.callback == NULL)
    {
        return ERR_SDK_NOT_RDY;
    }
    if (*record == add)
    {
        return add ? ERR_PRF_EXITS : ERR_PRF_NA;
    }
    *record = add;
    return ERR_NONE;
}

int32_t iBTProfileAddHfpSdpRecord(uint8_t channel, uint16_t features)
{
    (void)channel;
    (void)features;
    return sdp_record(&g.hfp_record, 1);
}

int32_t iBTProfileRemoveHfpSdpRecord(void)
{
    return sdp_record(&g.hfp_record, 0);
}

int32_t iBTProfileAddMapSdpRecord(uint8_t channel, uint16_t psm, uint32_t features)
{
    (void)channel;
    (void)psm;
    (void)features;
    return sdp_record(&g.map_record, 1);
}

int32_t iBTProfileRemoveMapSdpRecord(void)
{
    return sdp_record(&g.map_record, 0);
}
