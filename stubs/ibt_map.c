/*
 * Stand-in for the native SDK's message access (MAP) commands: it plays the phone's message
 * server, with MAP's folder tree and the messages of the data file and those sent. Listings and
 * message text reach the caller's callback as MAP_MCE_STRING data, valid during the callback.
 */
#include <inttypes.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "ibt_sdk.h"

/* EiBtSdkMapEventCode */
enum
{
    MAP_MCE_CONNECT = 0,
    MAP_MCE_DISCONNECT,
    MAP_MCE_UPDATE_INBOX,
    MAP_MCE_GET_MESSAGE_LIST,
    MAP_MCE_GET_FOLDER_LISTING,
    MAP_MCE_SET_FOLDER,
    MAP_MCE_SET_NTF_REGISTRATION,
    MAP_MCE_DELETE_MESSAGE,
    MAP_MCE_SET_MESSAGE_STATUS,
    MAP_MCE_GET_MESSAGE,
    MAP_MCE_ABORT,
    MAP_MCE_PUSH_MESSAGE
};

/* EiBtSdkMapFolderFlag */
enum
{
    FOLDER_CHILD = 1,
    FOLDER_PARENT = 2,
    FOLDER_ROOT = 3
};

/* MAP's folder tree: root / telecom / msg / inbox, outbox, sent, deleted. */
static const struct
{
    const char *name;
    int parent;
} folders[] = { { "", -1 }, { "telecom", 0 }, { "msg", 1 }, { "inbox", 2 }, { "outbox", 2 }, { "sent", 2 }, { "deleted", 2 } };

enum
{
    ROOT = 0,
    MSG = 2,
    INBOX = 3,
    SENT = 5,
    DELETED = 6,
    FOLDERS = sizeof folders / sizeof folders[0]
};

/* What a listing or a message text is written into before its event. */
static char text[MAX_MESSAGES * (MAX_TEXT + MAX_HANDLE + 8)];

static int32_t ready(void)
{
    return connected(g.map);
}

static int32_t accepted(int32_t code, const char *data)
{
    return send_prf_event(g.map, MAP_MESSAGE_ACCESS_SERVER, code, data);
}

static int child_folder(int parent, const char *name)
{
    for (int i = 0; i < FOLDERS; i++)
    {
        if (folders[i].parent == parent && strcmp(folders[i].name, name) == 0)
        {
            return i;
        }
    }
    return -1;
}

static stub_message *find_message(const char *handle)
{
    for (int i = 0; i < g.message_count && handle != NULL && handle[0] != '\0'; i++)
    {
        if (strcmp(g.messages[i].handle, handle) == 0)
        {
            return &g.messages[i];
        }
    }
    return NULL;
}

static stub_message *new_message(void)
{
    for (int i = 0; i < g.message_count; i++)
    {
        if (g.messages[i].handle[0] == '\0')
        {
            return &g.messages[i];
        }
    }
    return g.message_count < MAX_MESSAGES ? &g.messages[g.message_count++] : NULL;
}

void map_load_message(const char *line)
{
    stub_message *m = new_message();
    char folder[16];
    char read[16];
    int rest = 0;

    if (m == NULL)
    {
        return;
    }
    if (sscanf(line, "%16s %15s %15s %n", m->handle, folder, read, &rest) < 3 ||
        (m->folder = child_folder(MSG, folder)) < 0)
    {
        memset(m, 0, sizeof *m);
        return;
    }
    m->read = strcmp(read, "read") == 0;
    strncpy(m->text, line + rest, MAX_TEXT - 1);
    m->text[strcspn(m->text, "\r\n")] = '\0';
}

void map_released(const stub_device *device, uint32_t type)
{
    if (type == MAP_MESSAGE_ACCESS_SERVER && g.map == device)
    {
        g.map = NULL;
    }
}

int32_t iBTProfileMapConnect(void)
{
    int32_t err = connect_profile(&g.map, MAP_MESSAGE_ACCESS_SERVER);

    if (err != ERR_NONE)
    {
        return err;
    }
    g.folder = ROOT;
    return accepted(MAP_MCE_CONNECT, NULL);
}

int32_t iBTProfileMapDisconnect(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    accepted(MAP_MCE_DISCONNECT, NULL);
    g.map = NULL;
    return ERR_NONE;
}

int32_t iBTProfileMapUpdateInbox(void)
{
    int32_t err = ready();

    return err != ERR_NONE ? err : accepted(MAP_MCE_UPDATE_INBOX, NULL);
}

int32_t iBTProfileMapAbort(void)
{
    int32_t err = ready();

    return err != ERR_NONE ? err : accepted(MAP_MCE_ABORT, NULL);
}

int32_t iBTProfileMapSetFolder(uint8_t flag, const char *name, uint32_t length)
{
    int32_t err = ready();
    int to = -1;

    if (err != ERR_NONE)
    {
        return err;
    }
    if (flag == FOLDER_ROOT)
    {
        to = ROOT;
    }
    else if (flag == FOLDER_PARENT)
    {
        to = folders[g.folder].parent;
    }
    else if (flag == FOLDER_CHILD && name != NULL && strlen(name) == length)
    {
        to = child_folder(g.folder, name);
    }
    if (to < 0)
    {
        return ERR_BAD_PARM;
    }
    g.folder = to;
    return accepted(MAP_MCE_SET_FOLDER, NULL);
}

/* The current folder's subfolder names, one a line. */
int32_t iBTProfileMapGetFolderListing(void)
{
    int32_t err = ready();
    size_t n = 0;

    if (err != ERR_NONE)
    {
        return err;
    }
    text[0] = '\0';
    for (int i = 0; i < FOLDERS; i++)
    {
        if (folders[i].parent == g.folder)
        {
            n += (size_t)snprintf(text + n, sizeof text - n, "%s\n", folders[i].name);
        }
    }
    return accepted(MAP_MCE_GET_FOLDER_LISTING, text);
}

/* The current folder's messages, a line each: handle, read or unread, text. */
int32_t iBTProfileMapGetMessagesList(void)
{
    int32_t err = ready();
    size_t n = 0;

    if (err != ERR_NONE)
    {
        return err;
    }
    text[0] = '\0';
    for (int i = 0; i < g.message_count; i++)
    {
        const stub_message *m = &g.messages[i];
        if (m->handle[0] != '\0' && m->folder == g.folder)
        {
            n += (size_t)snprintf(text + n, sizeof text - n, "%s %s %s\n", m->handle, m->read ? "read" : "unread", m->text);
        }
    }
    return accepted(MAP_MCE_GET_MESSAGE_LIST, text);
}

int32_t iBTProfileMapGetMessage(const char *handle, uint32_t length, uint8_t attachment, uint8_t charset)
{
    int32_t err = ready();
    stub_message *m = find_message(handle);

    (void)length;
    (void)attachment;
    (void)charset;
    if (err != ERR_NONE)
    {
        return err;
    }
    if (m == NULL)
    {
        return ERR_BAD_PARM;
    }
    m->read = 1;
    return accepted(MAP_MCE_GET_MESSAGE, m->text);
}

/* Indicator 0 is the read status, 1 the deleted status. */
int32_t iBTProfileMapSetMessageStatus(const char *handle, uint32_t length, uint8_t indicator, uint8_t value)
{
    int32_t err = ready();
    stub_message *m = find_message(handle);

    (void)length;
    if (err != ERR_NONE)
    {
        return err;
    }
    if (m == NULL || indicator > 1)
    {
        return ERR_BAD_PARM;
    }
    if (indicator == 0)
    {
        m->read = value != 0;
    }
    else
    {
        m->folder = value != 0 ? DELETED : INBOX;
    }
    return accepted(MAP_MCE_SET_MESSAGE_STATUS, NULL);
}

/* Moves a message to deleted, or removes it when it is there already. */
int32_t iBTProfileMapDeleteMessage(const char *handle)
{
    int32_t err = ready();
    stub_message *m = find_message(handle);

    if (err != ERR_NONE)
    {
        return err;
    }
    if (m == NULL)
    {
        return ERR_BAD_PARM;
    }
    if (m->folder == DELETED)
    {
        memset(m, 0, sizeof *m);
    }
    else
    {
        m->folder = DELETED;
    }
    return accepted(MAP_MCE_DELETE_MESSAGE, NULL);
}

/* Keeps the message in sent under a new handle, one past the highest, which the event carries. */
int32_t iBTProfileMapSendMessage(const char *message, uint32_t length)
{
    int32_t err = ready();
    uint64_t handle = 0;
    stub_message *m;

    (void)length;
    if (err != ERR_NONE)
    {
        return err;
    }
    for (int i = 0; i < g.message_count; i++)
    {
        uint64_t h = strtoull(g.messages[i].handle, NULL, 16);
        handle = h > handle ? h : handle;
    }
    if (message == NULL || (m = new_message()) == NULL)
    {
        return ERR_BAD_PARM;
    }
    snprintf(m->handle, MAX_HANDLE, "%" PRIX64, handle + 1);
    m->folder = SENT;
    m->read = 1;
    strncpy(m->text, message, MAX_TEXT - 1);
    return accepted(MAP_MCE_PUSH_MESSAGE, m->handle);
}
