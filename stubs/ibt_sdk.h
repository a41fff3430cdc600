/*
 * Stand-in for the native Bluetooth SDK (iBT_C++_SDK.dll): the values, interop layouts and state
 * that its files share. The layouts follow src/xEventStruct.cs and src/xStructDef.cs.
 */
#ifndef IBT_SDK_H
#define IBT_SDK_H

#include <stddef.h>
#include <stdint.h>

/* EiBtSdkError */
enum
{
    ERR_NONE = 0,
    ERR_INIT_FAIL = 2,
    ERR_SDK_NOT_RDY = 4,
    ERR_BAD_PARM = 9,
    ERR_UNKNOWN_DEV = 12,
    ERR_DEV_NOT_RDY = 14,
    ERR_PRF_NA = 16,
    ERR_PRF_EXITS = 17,
    ERR_PRF_NOT_RESERVED = 18,
    ERR_INVALID_PRF_COMMAND = 20
};

/* EiBtSdkMajorEventType, EiBtSdkDeviceEvent, EiBtSdkEventDataType */
enum
{
    EVENT_DEV = 0x40000002,
    EVENT_PRFINST = 0x40000003,
    EVENT_PRFINSTREL = 0x40000004,
    DEV_EVT_ADDED = 1,
    MAP_MCE_STRING = 3
};

/* EiBtProfileType */
enum
{
    HFP_AUDIO_GATEWAY_PRFTYPE = 0x111F,
    MAP_MESSAGE_ACCESS_SERVER = 0x1132
};

typedef struct
{
    uint32_t size;
    const void *data;
} ibt_msg_data;

/* iBTSdkEvent: the members that the stand-in sends */
typedef union
{
    struct
    {
        int32_t evtCode;
        uint64_t devUid;
    } devEvt;
    struct
    {
        uint64_t devUid;
        uint32_t prfInstId;
        int32_t evtCode;
        int32_t dataType;
        ibt_msg_data data;
    } prfEvt;
    struct
    {
        uint64_t devUid;
        uint32_t prfInst;
        uint32_t evtCode;
    } prfRel;
} ibt_event;

typedef void (*ibt_callback)(int32_t evtType, ibt_event evt);

typedef struct
{
    uint64_t address;
    uint32_t ManufacturerId;
    char deviceName[81];
} ibt_device;

typedef struct
{
    uint64_t address;
    uint32_t type;
    int32_t reserved;
} ibt_prf_inst;

typedef struct
{
    uint32_t number;
    const uint32_t *prf;
} ibt_prf_list;

/* iBTSdkCLCCResult */
typedef struct
{
    uint8_t id;
    uint8_t dir;
    uint8_t status;
    uint8_t mode;
    uint8_t mprty;
    const char *number;
    uint8_t type;
} ibt_clcc;

#define MAX_DEVICES 16
#define MAX_PROFILES 16
#define MAX_PHONEBOOK 32
#define MAX_CALLS 7
#define MAX_NUMBER 33
#define MAX_MESSAGES 64
#define MAX_HANDLE 17
#define MAX_TEXT 256

typedef struct
{
    ibt_device info;
    uint32_t profiles[MAX_PROFILES];
    int reserved[MAX_PROFILES];
    int profile_count;
} stub_device;

typedef struct
{
    uint32_t index;
    char number[MAX_NUMBER];
} stub_entry;

/* A call of the phone's call list; id 0 marks a free place. */
typedef struct
{
    uint8_t id;
    uint8_t dir;
    uint8_t status;
    uint8_t mprty;
    uint8_t type;
    char number[MAX_NUMBER];
} stub_call;

/* A message of the phone's message server; an empty handle marks a free place. */
typedef struct
{
    char handle[MAX_HANDLE];
    int folder;
    int read;
    char text[MAX_TEXT];
} stub_message;

/* Everything the stand-in knows; empty until a start, and emptied again at the stop. */
typedef struct
{
    ibt_callback callback;
    stub_device devices[MAX_DEVICES];
    int device_count;
    int hfp_record;
    int map_record;
    stub_entry phonebook[MAX_PHONEBOOK];
    int phonebook_count;
    char ringing[MAX_NUMBER];
    stub_device *hfp;
    stub_call calls[MAX_CALLS];
    char last_dialled[MAX_NUMBER];
    int audio_channel;
    stub_message messages[MAX_MESSAGES];
    int message_count;
    stub_device *map;
    int folder;
} stub_state;

extern stub_state g;

/* Connects a profile on the device where it is reserved, or says why it can't. */
int32_t connect_profile(stub_device **connection, uint32_t type);

/* Whether a profile's commands can run: the SDK started and the profile connected. */
int32_t connected(const stub_device *connection);

/* Sends an EVENT_PRFINST for an accepted command, with text as MAP_MCE_STRING data unless NULL. */
int32_t send_prf_event(const stub_device *device, uint32_t profile, int32_t code, const char *text);

/* Reads a message line of the data file: handle, folder, read or unread, text. */
void map_load_message(const char *line);

/* The last release of a profile on a device ends that profile's connection there. */
void hfp_released(const stub_device *device, uint32_t type);
void map_released(const stub_device *device, uint32_t type);

#endif
