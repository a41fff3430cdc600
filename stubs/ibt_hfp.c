/*
 * Stand-in for the native SDK's hands-free (HFP) commands: it plays the phone, the audio gateway
 * on the far side, and keeps its call list the way a phone answers the AT commands behind each
 * call (ATD, ATA, AT+CHUP, AT+CHLD, AT+VTS, AT+CLCC). Its numbers come from the data file.
 */
#include <string.h>

#include "ibt_sdk.h"

/* EiBtSdkHfpEventCode */
enum
{
    HFP_HF_CONNECT = 0,
    HFP_HF_DISCONNECT,
    HFP_HF_DIAL,
    HFP_HF_REDIAL,
    HFP_HF_MEMORY_DIAL,
    HFP_HF_ACCEPT_CALL,
    HFP_HF_HANGUP,
    HFP_HF_MERGE,
    HFP_HF_HOLD_CALL,
    HFP_HF_SEND_DTMF,
    HFP_HF_CREATE_AUDIO_CHANNEL,
    HFP_HF_REMOVE_AUDIO_CHANNEL,
    HFP_HF_QUERY_LIST_CURRENT_CALLS,
    HFP_HF_INDEXED_CALL_RELEASE,
    HFP_HF_PRIVATE_CONSULTATION,
    HFP_HF_REMOVE_SELF_FROM_CONFERENCE
};

/* The call states of +CLCC; ANY matches every call, and SWAPPING is a step of AT+CHLD=2. */
enum
{
    ACTIVE = 0,
    HELD = 1,
    INCOMING = 4,
    SWAPPING = 9,
    ANY = -1
};

static int32_t ready(void)
{
    return connected(g.hfp);
}

static int32_t accepted(int32_t code)
{
    return send_prf_event(g.hfp, HFP_AUDIO_GATEWAY_PRFTYPE, code, NULL);
}

static int count_calls(int status)
{
    int n = 0;

    for (int i = 0; i < MAX_CALLS; i++)
    {
        n += g.calls[i].id != 0 && (status == ANY || g.calls[i].status == status);
    }
    return n;
}

static stub_call *find_call(int status, uint32_t id)
{
    for (int i = 0; i < MAX_CALLS; i++)
    {
        stub_call *c = &g.calls[i];
        if (c->id != 0 && (status == ANY || c->status == status) && (id == 0 || c->id == id))
        {
            return c;
        }
    }
    return NULL;
}

/* Sets every call that is in one state to another, or ends them (to == ANY). */
static void move_calls(int from, int to)
{
    for (int i = 0; i < MAX_CALLS; i++)
    {
        if (g.calls[i].id != 0 && g.calls[i].status == from)
        {
            if (to == ANY)
            {
                g.calls[i].id = 0;
            }
            else
            {
                g.calls[i].status = (uint8_t)to;
            }
        }
    }
}

/* Puts a new call in the lowest free place, which gives it the lowest free id. */
static stub_call *new_call(uint8_t dir, uint8_t status, const char *number)
{
    for (int i = 0; i < MAX_CALLS; i++)
    {
        stub_call *c = &g.calls[i];
        if (c->id == 0)
        {
            c->id = (uint8_t)(i + 1);
            c->dir = dir;
            c->status = status;
            c->mprty = 0;
            c->type = number[0] == '+' ? 145 : 129;
            strcpy(c->number, number);
            return c;
        }
    }
    return NULL;
}

static void end_connection(void)
{
    g.hfp = NULL;
    memset(g.calls, 0, sizeof g.calls);
    g.audio_channel = 0;
}

void hfp_released(const stub_device *device, uint32_t type)
{
    if (type == HFP_AUDIO_GATEWAY_PRFTYPE && g.hfp == device)
    {
        end_connection();
    }
}

/* A number that is not empty and has the length given with it. */
static int valid_number(const char *text, uint32_t length)
{
    return text != NULL && length != 0 && length < MAX_NUMBER && strlen(text) == length;
}

/* Places an outgoing call; the calls that were active go on hold. */
static int32_t dial(const char *number, int32_t code)
{
    stub_call *c;

    if (count_calls(ANY) == MAX_CALLS)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    move_calls(ACTIVE, HELD);
    c = new_call(0, ACTIVE, number);
    strcpy(g.last_dialled, c->number);
    return accepted(code);
}

int32_t iBTProfileHfpConnect(void)
{
    int32_t err = connect_profile(&g.hfp, HFP_AUDIO_GATEWAY_PRFTYPE);

    if (err != ERR_NONE)
    {
        return err;
    }
    if (g.ringing[0] != '\0')
    {
        new_call(1, INCOMING, g.ringing);
    }
    return accepted(HFP_HF_CONNECT);
}

int32_t iBTProfileHfpDisconnect(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    accepted(HFP_HF_DISCONNECT);
    end_connection();
    return ERR_NONE;
}

int32_t iBTProfileHfpDial(const char *digits, uint32_t length)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (!valid_number(digits, length))
    {
        return ERR_BAD_PARM;
    }
    return dial(digits, HFP_HF_DIAL);
}

int32_t iBTProfileHfpRedial(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (g.last_dialled[0] == '\0')
    {
        return ERR_BAD_PARM;
    }
    return dial(g.last_dialled, HFP_HF_REDIAL);
}

int32_t iBTProfileHfpMemoryDial(uint32_t index)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    for (int i = 0; i < g.phonebook_count; i++)
    {
        if (g.phonebook[i].index == index)
        {
            return dial(g.phonebook[i].number, HFP_HF_MEMORY_DIAL);
        }
    }
    return ERR_BAD_PARM;
}

int32_t iBTProfileHfpAcceptCall(void)
{
    int32_t err = ready();
    stub_call *c = find_call(INCOMING, 0);

    if (err != ERR_NONE)
    {
        return err;
    }
    if (c == NULL)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    move_calls(ACTIVE, HELD);
    c->status = ACTIVE;
    return accepted(HFP_HF_ACCEPT_CALL);
}

int32_t iBTProfileHfpHangup(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (count_calls(ACTIVE) > 0)
    {
        move_calls(ACTIVE, ANY);
    }
    else if (count_calls(INCOMING) > 0)
    {
        move_calls(INCOMING, ANY);
    }
    else
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    return accepted(HFP_HF_HANGUP);
}

/* AT+CHLD=2: the active calls go on hold and the held ones become active. */
int32_t iBTProfileHfpHoldCall(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (count_calls(ACTIVE) + count_calls(HELD) == 0)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    move_calls(ACTIVE, SWAPPING);
    move_calls(HELD, ACTIVE);
    move_calls(SWAPPING, HELD);
    return accepted(HFP_HF_HOLD_CALL);
}

/* AT+CHLD=3: the held calls join the active ones in a conference. */
int32_t iBTProfileHfpMerge(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (count_calls(ACTIVE) == 0 || count_calls(HELD) == 0)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    move_calls(HELD, ACTIVE);
    for (int i = 0; i < MAX_CALLS; i++)
    {
        g.calls[i].mprty = g.calls[i].id != 0 && g.calls[i].status == ACTIVE;
    }
    return accepted(HFP_HF_MERGE);
}

int32_t iBTProfileHfpSendDTMF(const char *digits, uint32_t length)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (count_calls(ACTIVE) == 0)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    if (!valid_number(digits, length) || strspn(digits, "0123456789*#ABCD") != length)
    {
        return ERR_BAD_PARM;
    }
    return accepted(HFP_HF_SEND_DTMF);
}

static int32_t audio_channel(int open, int32_t code)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (g.audio_channel == open)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    g.audio_channel = open;
    return accepted(code);
}

int32_t iBTProfileHfpCreateAudioChannel(void)
{
    return audio_channel(1, HFP_HF_CREATE_AUDIO_CHANNEL);
}

int32_t iBTProfileHfpRemoveAudioChannel(void)
{
    return audio_channel(0, HFP_HF_REMOVE_AUDIO_CHANNEL);
}

int32_t iBTProfileHfpQueryListCurrentCalls(ibt_clcc **list, uint32_t *count)
{
    static ibt_clcc found[MAX_CALLS];
    static char numbers[MAX_CALLS][MAX_NUMBER];
    int32_t err = ready();

    *list = found;
    *count = 0;
    if (err != ERR_NONE)
    {
        return err;
    }
    for (int i = 0; i < MAX_CALLS; i++)
    {
        const stub_call *c = &g.calls[i];
        if (c->id != 0)
        {
            ibt_clcc r = { c->id, c->dir, c->status, 0, c->mprty, numbers[*count], c->type };
            strcpy(numbers[*count], c->number);
            found[(*count)++] = r;
        }
    }
    return accepted(HFP_HF_QUERY_LIST_CURRENT_CALLS);
}

/* The call that an AT+CHLD index names, or why there is none. */
static int32_t indexed_call(uint32_t index, stub_call **c)
{
    int32_t err = ready();

    *c = index != 0 ? find_call(ANY, index) : NULL;
    return err == ERR_NONE && *c == NULL ? ERR_BAD_PARM : err;
}

/* AT+CHLD=1x: ends call x. */
int32_t iBTProfileHfpIndexedCallRelease(uint32_t index)
{
    stub_call *c;
    int32_t err = indexed_call(index, &c);

    if (err != ERR_NONE)
    {
        return err;
    }
    c->id = 0;
    return accepted(HFP_HF_INDEXED_CALL_RELEASE);
}

/* AT+CHLD=2x: call x alone stays active, out of any conference; the other active calls go on hold. */
int32_t iBTProfileHfpPrivateConsultation(uint32_t index)
{
    stub_call *c;
    int32_t err = indexed_call(index, &c);

    if (err != ERR_NONE)
    {
        return err;
    }
    move_calls(ACTIVE, HELD);
    c->status = ACTIVE;
    c->mprty = 0;
    return accepted(HFP_HF_PRIVATE_CONSULTATION);
}

/* AT+CHLD=4: joins two calls to each other and leaves them, which ends every call here. */
int32_t iBTProfileHfpRemoveSelfFromConference(void)
{
    int32_t err = ready();

    if (err != ERR_NONE)
    {
        return err;
    }
    if (count_calls(ANY) < 2)
    {
        return ERR_INVALID_PRF_COMMAND;
    }
    memset(g.calls, 0, sizeof g.calls);
    return accepted(HFP_HF_REMOVE_SELF_FROM_CONFERENCE);
}
