/*
 * Stand-in for AVDevMan.dll, the sound card's own device manager, which these machines lack.
 * It exports the entry points that Creative.Win32.Device.Audio (Playback, Recording) binds and
 * keeps the devices, lines, volumes, mutes and callbacks in memory; it plays and records no sound.
 * Built with gcc as libAVDevMan.dll.so, the name that .NET on Linux loads for AVDevMan.dll.
 * The devices come from AVDEVMAN_PLAYBACK and AVDEVMAN_RECORDING (device paths separated by ';'),
 * one device of each kind when a variable is unset; the first is the default and the active one.
 */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define DEVICE_MGR_SUCCEEDED 0
#define DEVICE_MGR_SUPPLIED_ID_IS_INVALID 1
#define DEVICE_MGR_INVALID_PARAMETER 2
#define DEVICE_MGR_PLAYBACK_NOT_STARTED 3
#define DEVICE_MGR_FILE_ERROR 4

#define VOLUME_RANGE_MIN 0
#define VOLUME_RANGE_MAX 100
#define MAX_DEVICES 16
#define MAX_DEVPATH_LENGTH 128
#define ALL_DEVICES 0xFFFF
#define NO_DEVICE_LINE 0xFFFF
#define MASTER_LINE 0
#define MIXLINE_MICARRAY 0x1000
#define MIXLINE_MICROPHONE 0x1003

typedef uint16_t wchar16; /* CharSet.Unicode: UTF-16 units */
typedef void (*DeviceEventCB)(unsigned iEventID, unsigned iEventParam, int iUserParam);
typedef void (*VolumeEventCB)(double AVolume, int AMute, unsigned unDeviceID, unsigned unLineID, int iUserParam);

typedef struct { double volume; int mute; int agc; } Line;

typedef struct
{
    char path[MAX_DEVPATH_LENGTH];
    Line lines[2];
    unsigned micLine;
    VolumeEventCB callback;
    int userParam;
} Device;

typedef struct
{
    const char *variable, *kind;
    int lineCount;
    const unsigned *lineIds;
    const char *const *lineNames;
    Device devices[MAX_DEVICES];
    int count, active;
    DeviceEventCB deviceCallback;
    int deviceUserParam;
} DeviceKind;

static const unsigned playbackLineIds[] = { MASTER_LINE };
static const char *const playbackLineNames[] = { "Master Volume" };
static const unsigned recordingLineIds[] = { MIXLINE_MICARRAY, MIXLINE_MICROPHONE };
static const char *const recordingLineNames[] = { "Mic Array", "Microphone" };

static DeviceKind playback = { "AVDEVMAN_PLAYBACK", "playback", 1, playbackLineIds, playbackLineNames };
static DeviceKind recording = { "AVDEVMAN_RECORDING", "recording", 2, recordingLineIds, recordingLineNames };
static int bInitialised, bPlaybackStarted, bEchoCancellation;

static void ReadDevices(DeviceKind *AKind)
{
    char buffer[MAX_DEVICES * MAX_DEVPATH_LENGTH], *next;
    const char *list = getenv(AKind->variable);
    if (list)
        snprintf(buffer, sizeof buffer, "%s", list);
    else
        snprintf(buffer, sizeof buffer, "stand-in %s device", AKind->kind);
    memset(AKind->devices, 0, sizeof AKind->devices);
    AKind->count = 0;
    for (char *path = buffer; path && AKind->count < MAX_DEVICES; path = next)
    {
        next = strchr(path, ';');
        if (next)
            *next++ = 0;
        if (!*path)
            continue;
        Device *device = &AKind->devices[AKind->count++];
        snprintf(device->path, sizeof device->path, "%s", path); /* cut to the longest path kept */
        for (int i = 0; i < AKind->lineCount; i++)
            device->lines[i].volume = VOLUME_RANGE_MAX / 2;
        device->micLine = AKind->lineIds[0];
    }
    AKind->active = AKind->count ? 0 : -1;
}

int InitDeviceManager(void)
{
    ReadDevices(&playback);
    ReadDevices(&recording);
    bPlaybackStarted = 0;
    bInitialised = 1;
    return DEVICE_MGR_SUCCEEDED;
}

static DeviceKind *Ready(DeviceKind *AKind)
{
    if (!bInitialised)
        InitDeviceManager();
    return AKind;
}

static Device *FindDevice(DeviceKind *AKind, unsigned AID)
{
    return AID < (unsigned)Ready(AKind)->count ? &AKind->devices[AID] : NULL;
}

static unsigned ActiveDevice(DeviceKind *AKind) { return (unsigned)Ready(AKind)->active; }
static unsigned DefaultDevice(DeviceKind *AKind) { return Ready(AKind)->count ? 0 : (unsigned)-1; }

static Line *FindLine(DeviceKind *AKind, unsigned AID, unsigned ALineID)
{
    Device *device = FindDevice(AKind, AID);
    for (int i = 0; device && i < AKind->lineCount; i++)
        if (AKind->lineIds[i] == ALineID)
            return &device->lines[i];
    return NULL;
}

/* Converts text with iconv; it stops where the output is full, so the text is cut there. */
static size_t Convert(const char *ATo, const char *AFrom, const void *AIn, size_t AInBytes, void *AOut, size_t AOutBytes)
{
    iconv_t cd = iconv_open(ATo, AFrom);
    char *in = (char *)AIn, *out = AOut;
    size_t left = AOutBytes;
    if (cd == (iconv_t)-1)
        return 0;
    iconv(cd, &in, &AInBytes, &out, &left);
    iconv_close(cd);
    return AOutBytes - left;
}

static int WriteString(const char *AText, wchar16 *AOut, int ALength)
{
    if (!AOut || ALength <= 0)
        return DEVICE_MGR_INVALID_PARAMETER;
    AOut[Convert("UTF-16LE", "UTF-8", AText, strlen(AText), AOut, (ALength - 1) * sizeof(wchar16)) / sizeof(wchar16)] = 0;
    return DEVICE_MGR_SUCCEEDED;
}

static int WritePath(DeviceKind *AKind, unsigned AID, wchar16 *AOut, int ALength)
{
    Device *device = FindDevice(AKind, AID);
    return device ? WriteString(device->path, AOut, ALength) : DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
}

static int ControlLine(DeviceKind *AKind, int AIndex, wchar16 *AName, int ALength, unsigned *ALineID)
{
    if (!FindDevice(AKind, ActiveDevice(AKind)))
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    if (AIndex < 0 || AIndex >= AKind->lineCount || !ALineID)
        return DEVICE_MGR_INVALID_PARAMETER;
    int result = WriteString(AKind->lineNames[AIndex], AName, ALength);
    if (result == DEVICE_MGR_SUCCEEDED)
        *ALineID = AKind->lineIds[AIndex];
    return result;
}

static int LineCount(DeviceKind *AKind, unsigned AID) { return FindDevice(AKind, AID) ? AKind->lineCount : -1; }

static int SetActive(DeviceKind *AKind, unsigned AID)
{
    if (!FindDevice(AKind, AID))
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    AKind->active = (int)AID;
    return DEVICE_MGR_SUCCEEDED;
}

static void Notify(DeviceKind *AKind, unsigned AID, unsigned ALineID, const Line *ALine)
{
    Device *device = &AKind->devices[AID];
    if (device->callback)
        device->callback(ALine->volume, ALine->mute, AID, ALineID, device->userParam);
}

static int SetVolume(DeviceKind *AKind, unsigned AID, unsigned ALineID, double AVolume)
{
    Line *line = FindLine(AKind, AID, ALineID);
    if (!line)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    if (!(AVolume >= VOLUME_RANGE_MIN && AVolume <= VOLUME_RANGE_MAX))
        return DEVICE_MGR_INVALID_PARAMETER;
    if (line->volume != AVolume)
    {
        line->volume = AVolume;
        Notify(AKind, AID, ALineID, line);
    }
    return DEVICE_MGR_SUCCEEDED;
}

static int SetMute(DeviceKind *AKind, unsigned AID, unsigned ALineID, int AMute)
{
    Line *line = FindLine(AKind, AID, ALineID);
    if (!line)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    if (line->mute != (AMute != 0))
    {
        line->mute = AMute != 0;
        Notify(AKind, AID, ALineID, line);
    }
    return DEVICE_MGR_SUCCEEDED;
}

static int SetAGC(DeviceKind *AKind, unsigned AID, unsigned ALineID, int AValue)
{
    Line *line = FindLine(AKind, AID, ALineID);
    if (!line)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    if (AValue < 0 || AValue > 100)
        return DEVICE_MGR_INVALID_PARAMETER;
    line->agc = AValue;
    return DEVICE_MGR_SUCCEEDED;
}

static int GetVolume(DeviceKind *AKind, unsigned AID, unsigned ALineID, double *AVolume)
{
    Line *line = FindLine(AKind, AID, ALineID);
    if (!line || !AVolume)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    *AVolume = line->volume;
    return DEVICE_MGR_SUCCEEDED;
}

static int GetMute(DeviceKind *AKind, unsigned AID, unsigned ALineID, int *AMute)
{
    Line *line = FindLine(AKind, AID, ALineID);
    if (!line || !AMute)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    *AMute = line->mute;
    return DEVICE_MGR_SUCCEEDED;
}

static int GetAGC(DeviceKind *AKind, unsigned AID, unsigned ALineID, int *AValue)
{
    Line *line = FindLine(AKind, AID, ALineID);
    if (!line || !AValue)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    *AValue = line->agc;
    return DEVICE_MGR_SUCCEEDED;
}

static int RegisterDeviceEvent(DeviceKind *AKind, DeviceEventCB ACallback, int AUserParam)
{
    Ready(AKind)->deviceCallback = ACallback;
    AKind->deviceUserParam = AUserParam;
    return DEVICE_MGR_SUCCEEDED;
}

static int RegisterEvent(DeviceKind *AKind, unsigned AID, VolumeEventCB ACallback, int AUserParam)
{
    Device *device = FindDevice(AKind, AID);
    if (!device)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    device->callback = ACallback;
    device->userParam = AUserParam;
    return DEVICE_MGR_SUCCEEDED;
}

/* ALL_DEVICES drops every volume and mute callback of the kind and its device event callback. */
static int UnRegisterEvent(DeviceKind *AKind, unsigned AID)
{
    if (AID == ALL_DEVICES)
    {
        for (int i = 0; i < MAX_DEVICES; i++)
            AKind->devices[i].callback = NULL;
        AKind->deviceCallback = NULL;
        return DEVICE_MGR_SUCCEEDED;
    }
    return RegisterEvent(AKind, AID, NULL, 0);
}

/* playback device management */
int GetAudioPlaybackDeviceCount(void) { return Ready(&playback)->count; }
int GetAudioPlaybackDeviceControlLineCount(unsigned uDeviceID) { return LineCount(&playback, uDeviceID); }
int GetAudioPlaybackControlLineID(int uIndex, wchar16 *stLineName, int iLength, unsigned *iLineID) { return ControlLine(&playback, uIndex, stLineName, iLength, iLineID); }
int GetAudioPlaybackDevice(unsigned uID, wchar16 *stDevName, int iLength) { return WritePath(&playback, uID, stDevName, iLength); }
int GetAudioPlaybackDeviceProductPath(unsigned uDeviceID, wchar16 *stDevName, int iLength) { return WritePath(&playback, uDeviceID, stDevName, iLength); }
int GetDefaultAudioPlaybackDevice(void) { return (int)DefaultDevice(&playback); }
unsigned GetDefaultAudioPlaybackMasterLineID(void) { return FindDevice(&playback, DefaultDevice(&playback)) ? MASTER_LINE : NO_DEVICE_LINE; }
int RegisterAudioPlaybackDeviceEventCallback(DeviceEventCB lpfnEvent, int lpUserParam) { return RegisterDeviceEvent(&playback, lpfnEvent, lpUserParam); }
int UnRegisterAudioPlaybackEventCallback(unsigned uDeviceID) { return UnRegisterEvent(&playback, uDeviceID); }
int RegisterAudioPlaybackEventCallback(unsigned uDeviceID, VolumeEventCB lpfnPlayEvent, int lpUserParam) { return RegisterEvent(&playback, uDeviceID, lpfnPlayEvent, lpUserParam); }
int SetActiveAudioPlaybackDevice(unsigned uID) { return SetActive(&playback, uID); }
int GetActiveAudioPlaybackDevice(void) { return (int)ActiveDevice(&playback); }

/* playback volume and mute */
int SetActiveAudioPlaybackDeviceVolume(unsigned iControlLine, double uVolume) { return SetVolume(&playback, ActiveDevice(&playback), iControlLine, uVolume); }
int GetActiveAudioPlaybackDeviceVolume(unsigned iControlLine, double *dbVolume) { return GetVolume(&playback, ActiveDevice(&playback), iControlLine, dbVolume); }
int SetActiveAudioPlaybackDeviceMute(unsigned iControlLine, int bMute) { return SetMute(&playback, ActiveDevice(&playback), iControlLine, bMute); }
int GetActiveAudioPlaybackDeviceMute(unsigned iControlLine, int *biMute) { return GetMute(&playback, ActiveDevice(&playback), iControlLine, biMute); }
int SetAudioPlaybackDeviceVolume(unsigned uID, unsigned iControlLine, double uVolume) { return SetVolume(&playback, uID, iControlLine, uVolume); }
int GetAudioPlaybackDeviceVolume(unsigned uID, unsigned iControlLine, double *dbVolume) { return GetVolume(&playback, uID, iControlLine, dbVolume); }
int SetAudioPlaybackDeviceMute(unsigned uID, unsigned iControlLine, int iMute) { return SetMute(&playback, uID, iControlLine, iMute); }
int GetAudioPlaybackDeviceMute(unsigned uID, unsigned iControlLine, int *iMute) { return GetMute(&playback, uID, iControlLine, iMute); }
int SetDefaultAudioPlaybackDeviceVolume(double uVolume) { return SetVolume(&playback, DefaultDevice(&playback), MASTER_LINE, uVolume); }
int GetDefaultAudioPlaybackDeviceVolume(double *dbVolume) { return GetVolume(&playback, DefaultDevice(&playback), MASTER_LINE, dbVolume); }
int SetDefaultAudioPlaybackDeviceMute(int iMute) { return SetMute(&playback, DefaultDevice(&playback), MASTER_LINE, iMute); }
int GetDefaultAudioPlaybackDeviceMute(int *iMute) { return GetMute(&playback, DefaultDevice(&playback), MASTER_LINE, iMute); }

/* playback control: the format is checked, the sound itself goes nowhere */
int StartAudioPlayback(unsigned short usChannels, unsigned short usBitsPerSample, unsigned uiSamplesPerSec, unsigned uiFlags)
{
    if (!FindDevice(&playback, ActiveDevice(&playback)))
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    if ((usChannels != 1 && usChannels != 2) || (usBitsPerSample != 0 && usBitsPerSample != 16)
        || (uiSamplesPerSec != 0 && uiSamplesPerSec != 16000 && uiSamplesPerSec != 48000))
        return DEVICE_MGR_INVALID_PARAMETER;
    bPlaybackStarted = 1;
    return DEVICE_MGR_SUCCEEDED;
}

int StopAudioPlayback(void)
{
    bPlaybackStarted = 0;
    return DEVICE_MGR_SUCCEEDED;
}

int PlayAudio(const void *pBuffer, int iSize)
{
    if (!bPlaybackStarted)
        return DEVICE_MGR_PLAYBACK_NOT_STARTED;
    return pBuffer && iSize > 0 ? DEVICE_MGR_SUCCEEDED : DEVICE_MGR_INVALID_PARAMETER;
}

int PlayAudioFile(const wchar16 *szFilePath, int iLoop)
{
    char path[4096], header[12];
    size_t units = 0;
    if (!szFilePath)
        return DEVICE_MGR_INVALID_PARAMETER;
    if (!FindDevice(&playback, ActiveDevice(&playback)))
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    while (szFilePath[units])
        units++;
    path[Convert("UTF-8", "UTF-16LE", szFilePath, units * sizeof(wchar16), path, sizeof path - 1)] = 0;
    FILE *file = fopen(path, "rb");
    if (!file)
        return DEVICE_MGR_FILE_ERROR;
    size_t read = fread(header, 1, sizeof header, file);
    fclose(file);
    if (read != sizeof header || memcmp(header, "RIFF", 4) || memcmp(header + 8, "WAVE", 4))
        return DEVICE_MGR_FILE_ERROR;
    return DEVICE_MGR_SUCCEEDED;
}

int EnableEchoCancellation(int bEnable)
{
    bEchoCancellation = bEnable != 0;
    return DEVICE_MGR_SUCCEEDED;
}

/* recording device management */
int GetAudioRecordingDeviceCount(void) { return Ready(&recording)->count; }
int GetAudioRecordingDevice(unsigned uID, wchar16 *stDevName, int iLength) { return WritePath(&recording, uID, stDevName, iLength); }
int GetAudioRecordingDeviceControlLineCount(unsigned uDeviceID) { return LineCount(&recording, uDeviceID); }
int GetAudioRecordingMicControlLineCount(unsigned uDeviceID) { return LineCount(&recording, uDeviceID); }
int GetAudioRecordingMicControlLineID(int uIndex, wchar16 *stLineName, int iLength, unsigned *iLineID) { return ControlLine(&recording, uIndex, stLineName, iLength, iLineID); }
int GetAudioRecordingDeviceProductPath(unsigned uDeviceID) { return FindDevice(&recording, uDeviceID) ? DEVICE_MGR_SUCCEEDED : DEVICE_MGR_SUPPLIED_ID_IS_INVALID; }
int GetAudioRecordingControlLineID(int uIndex, wchar16 *stLineName, int iLength, unsigned *iLineID) { return ControlLine(&recording, uIndex, stLineName, iLength, iLineID); }
int GetDefaultAudioRecordingDevice(void) { return (int)DefaultDevice(&recording); }
int RegisterAudioRecordingDeviceEventCallback(DeviceEventCB lpfnEvent, int lpUserParam) { return RegisterDeviceEvent(&recording, lpfnEvent, lpUserParam); }
int UnRegisterAudioRecordingEventCallback(unsigned uDeviceID) { return UnRegisterEvent(&recording, uDeviceID); }
int RegisterAudioRecordingEventCallback(unsigned uDeviceID, VolumeEventCB lpfnPlayEvent, int lpUserParam) { return RegisterEvent(&recording, uDeviceID, lpfnPlayEvent, lpUserParam); }
int SetActiveAudioRecordingDevice(unsigned uID) { return SetActive(&recording, uID); }
int GetActiveAudioRecordingDevice(void) { return (int)ActiveDevice(&recording); }

int GetAudioRecordingMicArrayLineID(unsigned *iLineID)
{
    if (!FindDevice(&recording, ActiveDevice(&recording)))
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    if (!iLineID)
        return DEVICE_MGR_INVALID_PARAMETER;
    *iLineID = MIXLINE_MICARRAY;
    return DEVICE_MGR_SUCCEEDED;
}

/* recording volume, mute, mic line and AGC */
int SetActiveAudioRecordingDeviceVolume(unsigned iControlLine, double uVolume) { return SetVolume(&recording, ActiveDevice(&recording), iControlLine, uVolume); }
int GetActiveAudioRecordingDeviceVolume(unsigned iControlLine, double *dbVolume) { return GetVolume(&recording, ActiveDevice(&recording), iControlLine, dbVolume); }
int SetActiveAudioRecordingDeviceMute(unsigned iControlLine, int bMute) { return SetMute(&recording, ActiveDevice(&recording), iControlLine, bMute); }
int GetActiveAudioRecordingDeviceMute(unsigned iControlLine, int *biMute) { return GetMute(&recording, ActiveDevice(&recording), iControlLine, biMute); }
int SetActiveAudioRecordingDeviceAGC(unsigned iControlLine, int nVal) { return SetAGC(&recording, ActiveDevice(&recording), iControlLine, nVal); }
int GetActiveAudioRecordingDeviceAGC(unsigned iControlLine, int *pnVal) { return GetAGC(&recording, ActiveDevice(&recording), iControlLine, pnVal); }
int SetAudioRecordingDeviceVolume(unsigned uID, unsigned iControlLine, double uVolume) { return SetVolume(&recording, uID, iControlLine, uVolume); }
int GetAudioRecordingDeviceVolume(unsigned uID, unsigned iControlLine, double *dbVolume) { return GetVolume(&recording, uID, iControlLine, dbVolume); }
int SetAudioRecordingDeviceMute(unsigned uID, unsigned iControlLine, int iMute) { return SetMute(&recording, uID, iControlLine, iMute); }
int GetAudioRecordingDeviceMute(unsigned uID, unsigned iControlLine, int *iMute) { return GetMute(&recording, uID, iControlLine, iMute); }
int SetAudioRecordingDeviceAGC(unsigned uID, unsigned iControlLine, int nVal) { return SetAGC(&recording, uID, iControlLine, nVal); }
int GetAudioRecordingDeviceAGC(unsigned uID, unsigned iControlLine, int *pnVal) { return GetAGC(&recording, uID, iControlLine, pnVal); }

int SetActiveAudioRecordingDeviceLine(unsigned iControlLine)
{
    unsigned id = ActiveDevice(&recording);
    if (!FindLine(&recording, id, iControlLine))
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    recording.devices[id].micLine = iControlLine;
    return DEVICE_MGR_SUCCEEDED;
}

int GetActiveAudioRecordingDeviceLine(unsigned *iControlLine)
{
    Device *device = FindDevice(&recording, ActiveDevice(&recording));
    if (!device || !iControlLine)
        return DEVICE_MGR_SUPPLIED_ID_IS_INVALID;
    *iControlLine = device->micLine;
    return DEVICE_MGR_SUCCEEDED;
}

/* recording control: nothing records on the stand-in, so there is nothing to stop */
int StopAudioRecord(void) { return DEVICE_MGR_SUCCEEDED; }

void FreeAudioRecordingResources(void) { UnRegisterEvent(&recording, ALL_DEVICES); }
