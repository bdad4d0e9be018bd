/*
 * Stand-in for AlreniaSDK.dll, the native voice-changing engine that DalvoLor wraps and that
 * can't be had here. The real library is an engine, an audio device layer and a sign-in/licence
 * check at once; this file is a plain replacement that lets the C# code run:
 *  - the licence check: no licence server is reachable, so every key is refused and the session
 *    stays invalid;
 *  - voices: a small fixed list, each a plain per-sample gain;
 *  - devices and streams: a fixed list of stand-in devices; a "stream" is only a flag, no sound
 *    is played or captured;
 *  - recording: the processed samples are kept in memory and saved as raw 16-bit PCM.
 * It exports exactly the entry points that InternalDll in src/Source.cs declares, with C linkage
 * and the Cdecl layouts declared there. Built by src/DalvoLor.csproj with gcc.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define STR_LEN 255

enum { startedinsharedmode = 1, noError = 0, invalidInputDevice = -100, invalidOutputDevice = -99,
       invalidInputOutputDevices = -98, noInitializatedEngine = -89, invalidString = -88 };
enum { notInitiatedSession = -100, invalidSession = -97 };

typedef struct
{
    char deviceName[STR_LEN];
    int id;
    int inputChannels;
    int outputChannels;
    float sampleRate;
    char supportedSampleRates[STR_LEN];
    int defaultDevice;
    int bluetooth;
} DeviceInfo;

typedef struct
{
    int status;
    int processing;
    char errorMessage[STR_LEN];
} SessionStatus;

typedef struct
{
    float inputLatency;
    float outputLatency;
    int idInputDevice;
    int idOutputDevice;
    char inputDeviceName[STR_LEN];
    char outputDeviceName[STR_LEN];
    int paError;
    int error;
} StreamInfo;

typedef void (*ErrorCallback)(SessionStatus *status);

typedef struct
{
    const char *name;
    float gain;
} Voice;

static Voice voices[] = { { "clean", 1.0f }, { "soft", 0.5f }, { "loud", 2.0f } };
#define VOICE_COUNT ((int)(sizeof(voices) / sizeof(voices[0])))

static DeviceInfo inputDevices[] = {
    { "Stand-in Microphone", 0, 1, 0, 48000.0f, "44100,48000", 1, 0 },
    { "Stand-in Headset Microphone", 1, 1, 0, 16000.0f, "16000", 0, 1 },
};
static DeviceInfo outputDevices[] = {
    { "Stand-in Speakers", 2, 0, 2, 48000.0f, "44100,48000", 1, 0 },
    { "Stand-in Headphones", 3, 0, 2, 44100.0f, "44100", 0, 1 },
};
#define INPUT_COUNT ((int)(sizeof(inputDevices) / sizeof(inputDevices[0])))
#define OUTPUT_COUNT ((int)(sizeof(outputDevices) / sizeof(outputDevices[0])))

/* Frames per device buffer; the stream latencies are this many frames at the device's rate. */
#define BUFFER_FRAMES 256.0f

static struct
{
    int initiated;
    int vacMode;
    const Voice *voice;
    float volume;
    float sampleRate;
    int backgroundSounds;
    int feedback;
    int running;
    int recording;
    short *record;
    size_t recordLength;
    size_t recordCapacity;
    SessionStatus session;
    StreamInfo stream;
    char parameters[64];
} engine;

/* Also runs when the library is loaded, so the state starts with these defaults. */
__attribute__((constructor)) static void ResetEngine(void)
{
    free(engine.record);
    memset(&engine, 0, sizeof(engine));
    engine.volume = 1.0f;
    engine.sampleRate = 48000.0f;
    engine.session.status = notInitiatedSession;
}

static int IsEmpty(const char *text)
{
    return text == NULL || text[0] == '\0';
}

int InitEngine(const char *bundleId, const char *key, ErrorCallback callback, int vac_mode)
{
    if (IsEmpty(bundleId) || IsEmpty(key))
        return invalidString;
    ResetEngine();
    engine.initiated = 1;
    engine.vacMode = vac_mode;
    engine.session.status = invalidSession;
    engine.session.processing = 0;
    snprintf(engine.session.errorMessage, STR_LEN,
             "Licence key refused: no licence server is reachable from the stand-in engine");
    if (callback != NULL)
        callback(&engine.session);
    return noError;
}

void DestroyEngine(void)
{
    ResetEngine();
}

SessionStatus *GetSessionStatus(void)
{
    return &engine.session;
}

int GetNumberOfPresets(void)
{
    return VOICE_COUNT;
}

int GetPresetsNames(const char **presets, int numberOfPresets)
{
    for (int i = 0; i < numberOfPresets && i < VOICE_COUNT; i++)
        presets[i] = voices[i].name;
    return noError;
}

int LoadVoice(const char *voice)
{
    if (!engine.initiated)
        return noInitializatedEngine;
    for (int i = 0; i < VOICE_COUNT; i++)
    {
        if (voice != NULL && strcmp(voices[i].name, voice) == 0)
        {
            engine.voice = &voices[i];
            return noError;
        }
    }
    return invalidString;
}

/* The caller's marshaller frees this string, so it is handed out from malloc. */
char *GetCurrentVoice(void)
{
    const char *name = engine.voice != NULL ? engine.voice->name : "";
    char *copy = malloc(strlen(name) + 1);
    strcpy(copy, name);
    return copy;
}

static short ProcessSample(short sample)
{
    float gain = (engine.voice != NULL ? engine.voice->gain : 1.0f) * engine.volume;
    float value = sample * gain;
    if (value > 32767.0f)
        value = 32767.0f;
    if (value < -32768.0f)
        value = -32768.0f;
    return (short)value;
}

static void Record(short sample)
{
    if (!engine.recording)
        return;
    if (engine.recordLength == engine.recordCapacity)
    {
        engine.recordCapacity = engine.recordCapacity ? engine.recordCapacity * 2 : 4096;
        engine.record = realloc(engine.record, engine.recordCapacity * sizeof(short));
    }
    engine.record[engine.recordLength++] = sample;
}

void ProcessBuffer(short *mData, unsigned int inNumberFrames)
{
    for (unsigned int i = 0; i < inNumberFrames; i++)
    {
        mData[i] = ProcessSample(mData[i]);
        Record(mData[i]);
    }
}

void ProcessStereoBuffer(short *lData, short *rData, unsigned int inNumberFrames)
{
    for (unsigned int i = 0; i < inNumberFrames; i++)
    {
        lData[i] = ProcessSample(lData[i]);
        rData[i] = ProcessSample(rData[i]);
        Record(lData[i]);
        Record(rData[i]);
    }
}

void SetSampleRate(float sampleRate)
{
    engine.sampleRate = sampleRate;
}

float GetSampleRate(void)
{
    return engine.sampleRate;
}

void SetBackgroundSoundsEnabled(int enabled)
{
    engine.backgroundSounds = enabled;
}

void EnabledFeedback(int feedback)
{
    engine.feedback = feedback;
}

int SetValue(const char *name, float value)
{
    if (name == NULL || strcmp(name, "volume") != 0)
        return invalidString;
    engine.volume = value;
    return noError;
}

const char *GetPublicParameters(void)
{
    snprintf(engine.parameters, sizeof(engine.parameters), "volume=%g", engine.volume);
    return engine.parameters;
}

DeviceInfo *GetInputDevices(int *length)
{
    *length = INPUT_COUNT;
    return inputDevices;
}

DeviceInfo *GetOutputDevices(int *length)
{
    *length = OUTPUT_COUNT;
    return outputDevices;
}

static DeviceInfo *FindDevice(DeviceInfo *devices, int count, int id)
{
    for (int i = 0; i < count; i++)
        if (devices[i].id == id)
            return &devices[i];
    return NULL;
}

StreamInfo *StartStream(int idInDevice, int idOutDevice, int shared)
{
    DeviceInfo *in = FindDevice(inputDevices, INPUT_COUNT, idInDevice);
    DeviceInfo *out = FindDevice(outputDevices, OUTPUT_COUNT, idOutDevice);
    memset(&engine.stream, 0, sizeof(engine.stream));
    engine.stream.idInputDevice = idInDevice;
    engine.stream.idOutputDevice = idOutDevice;
    if (!engine.initiated)
        engine.stream.error = noInitializatedEngine;
    else if (in == NULL && out == NULL)
        engine.stream.error = invalidInputOutputDevices;
    else if (in == NULL)
        engine.stream.error = invalidInputDevice;
    else if (out == NULL)
        engine.stream.error = invalidOutputDevice;
    else
    {
        strcpy(engine.stream.inputDeviceName, in->deviceName);
        strcpy(engine.stream.outputDeviceName, out->deviceName);
        engine.stream.inputLatency = BUFFER_FRAMES / in->sampleRate;
        engine.stream.outputLatency = BUFFER_FRAMES / out->sampleRate;
        engine.stream.error = shared ? startedinsharedmode : noError;
        engine.running = 1;
    }
    return &engine.stream;
}

static int DefaultId(DeviceInfo *devices, int count)
{
    for (int i = 0; i < count; i++)
        if (devices[i].defaultDevice)
            return devices[i].id;
    return -1;
}

StreamInfo *StartStreamDefault(void)
{
    return StartStream(DefaultId(inputDevices, INPUT_COUNT), DefaultId(outputDevices, OUTPUT_COUNT), 0);
}

int StopStream(void)
{
    if (!engine.initiated)
        return noInitializatedEngine;
    engine.running = 0;
    return noError;
}

int IsRunning(void)
{
    return engine.running;
}

void StartRecording(void)
{
    engine.recordLength = 0;
    engine.recording = 1;
}

int IsRecording(void)
{
    return engine.recording;
}

void StopRecording(void)
{
    engine.recording = 0;
}

void ClearRecording(void)
{
    engine.recordLength = 0;
}

/* Raw 16-bit little-endian PCM: the samples are written as the x86/x64 machine holds them. */
void SaveRecording(const char *path)
{
    FILE *file = fopen(path, "wb");
    if (file == NULL)
        return;
    fwrite(engine.record, sizeof(short), engine.recordLength, file);
    fclose(file);
}
