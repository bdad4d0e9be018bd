/*
 * Tests the Alrenia wrapper against the native engine it loads. The areas covered are engine start
 * and teardown, the session status sent to the callback, voices, mono and stereo processing,
 * parameters, devices, streams, recording and string decoding. The engine's state is global, so
 * the constructor destroys whatever engine the previous test left and starts a new one. It keeps
 * the result of that start in a field and collects every callback status in a list. Tests then
 * assert return codes and values read back, including samples rewritten in place through the
 * Process helper.
 */
namespace DalvoLor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using DalvoLor.Properties.x64;
    using Xunit;

    // The engine is one native state: every test is in this class, so they run one at a time,
    // and each starts from DestroyEngine / InitEngine.
    public class AlreniaTests
    {
        /// <summary>
        /// Every status the engine passes to the callback is appended here in order, so tests can
        /// count and inspect them.
        /// </summary>
        readonly List<Alrenia.SessionStatus> reported = new List<Alrenia.SessionStatus>();
        /// <summary>
        /// Held in a field so the delegate given to the engine stays referenced for the life of the
        /// test instance.
        /// </summary>
        readonly Alrenia.ErrorCallback callback;
        readonly Alrenia.VmErrorCode started;

        public AlreniaTests()
        {
            callback = (ref Alrenia.SessionStatus status) => reported.Add(status);
            // Tears down any engine left by the previous test so each test starts from a fresh
            // init.
            Alrenia.DestroyEngine();
            started = Alrenia.InitEngine("com.example.bundle", "key", callback);
        }

        /// <summary>
        /// Pins the array and lets the engine rewrite it in place. It returns that same array, so
        /// Process(1000, -500) compares directly with the expected output.
        /// </summary>
        static unsafe short[] Process(params short[] samples)
        {
            fixed (short* data = samples)
            {
                Alrenia.Process(data, (uint)samples.Length);
            }
            return samples;
        }

        // Engine

        [Fact]
        public void InitEngineExtractsTheLibraryAndReportsTheRefusedSession()
        {
            Assert.Equal(Alrenia.VmErrorCode.noError, started);
            // InitEngine puts its extraction folder first on PATH, split here on ';'. The folder
            // name starts with "DalvoLor." and its AlreniaSDK.dll matches the embedded x64
            // resource byte for byte.
            var dllDir = Environment.GetEnvironmentVariable("PATH").Split(';')[0];
            Assert.StartsWith("DalvoLor.", Path.GetFileName(dllDir));
            Assert.Equal(DLL64.AlreniaSDK, File.ReadAllBytes(Path.Combine(dllDir, "AlreniaSDK.dll")));

            // This key yields exactly one callback: an invalid, non-processing session whose
            // message mentions refusal. GetSession returns that same status until DestroyEngine
            // resets it.
            var status = Assert.Single(reported);
            Assert.Equal(Alrenia.SessionStatusCode.invalidSession, status.status);
            Assert.False(status.processing);
            Assert.Contains("refused", status.errorMessage);
            Assert.Equal(status, Alrenia.GetSession());

            Alrenia.DestroyEngine();
            Assert.Equal(Alrenia.SessionStatusCode.notInitiatedSession, Alrenia.GetSession().status);
        }

        [Fact]
        public void InitEngineWithAnEmptyKeyStartsNothing()
        {
            // The constructor's init already reported a status, so the engine is torn down and the
            // list cleared first.
            Alrenia.DestroyEngine();
            reported.Clear();
            // An empty key fails with invalidString before any session starts, so no callback
            // fires.
            Assert.Equal(Alrenia.VmErrorCode.invalidString, Alrenia.InitEngine("com.example.bundle", "", callback));
            Assert.Empty(reported);
            Assert.Equal(Alrenia.SessionStatusCode.notInitiatedSession, Alrenia.GetSession().status);
        }

        // Voices

        [Fact]
        public void VoicesAreListedAndLoaded()
        {
            var presets = Alrenia.GetPresetsList();
            // The list agrees with GetNumberOfPresets, and no voice is current until LoadVoice
            // succeeds.
            Assert.Equal(Alrenia.GetNumberOfPresets(), presets.Count);
            Assert.Equal(new[] { "clean", "soft", "loud" }, presets);
            Assert.Equal("", Alrenia.GetCurrentVoice());

            Assert.Equal(Alrenia.VmErrorCode.noError, Alrenia.LoadVoice("soft"));
            Assert.Equal("soft", Alrenia.GetCurrentVoice());
        }

        [Fact]
        public void LoadVoiceRefusesAnUnknownNameOrAStoppedEngine()
        {
            Alrenia.LoadVoice("soft");
            // A failed load keeps the previous voice current. Once the engine is destroyed, even a
            // known name gets noInitializatedEngine.
            Assert.Equal(Alrenia.VmErrorCode.invalidString, Alrenia.LoadVoice("no such voice"));
            Assert.Equal("soft", Alrenia.GetCurrentVoice());

            Alrenia.DestroyEngine();
            Assert.Equal(Alrenia.VmErrorCode.noInitializatedEngine, Alrenia.LoadVoice("soft"));
        }

        // Processing

        [Fact]
        public unsafe void ProcessAppliesTheVoiceToMonoAndStereoBuffers()
        {
            Alrenia.LoadVoice("loud");
            // Loud doubles and clips to the short range: 100 gives 200 and -200 gives -400. 20000
            // would give 40000, so it is held at 32767.
            Assert.Equal(new short[] { 200, -400, 32767 }, Process(100, -200, 20000));

            short[] left = { 10, 20, 30 }, right = { -5, 7, 0 };
            fixed (short* l = left, r = right)
            {
                // The count is per channel, so with 2 only the first two samples change: 10 and 20
                // double, while 30 and the right channel's 0 stay.
                Alrenia.Process(l, r, 2);
            }
            Assert.Equal(new short[] { 20, 40, 30 }, left);
            Assert.Equal(new short[] { -10, 14, 0 }, right);

            Assert.Equal(48000f, Alrenia.GetSampleRate());
            Alrenia.SetSampleRate(44100f);
            Assert.Equal(44100f, Alrenia.GetSampleRate());
            Alrenia.SetBackgroundSoundsEnabled(true);
        }

        // Parameters

        [Fact]
        public void SetValueChangesThePublicParametersAndTheProcessedSamples()
        {
            // Parameters read as name=value text, starting at volume=1. Setting 0.5 returns 0 and
            // halves processed samples, so 1000 becomes 500.
            Assert.Equal("volume=1", Alrenia.GetPublicParameters());
            Assert.Equal(0, Alrenia.SetValue("volume", 0.5f));
            Assert.Equal("volume=0.5", Alrenia.GetPublicParameters());
            Assert.Equal(new short[] { 500, -250 }, Process(1000, -500));
        }

        [Fact]
        public void SetValueRefusesAnUnknownName()
        {
            Assert.NotEqual(0, Alrenia.SetValue("no such parameter", 2f));
            Assert.Equal("volume=1", Alrenia.GetPublicParameters());
        }

        // Devices

        [Fact]
        public void DevicesAreReadThroughTheStructLayout()
        {
            var inputs = Alrenia.GetInputDevicesList();
            // Ids run across both lists, with inputs 0 and 1 and outputs 2 and 3, so StartStream
            // takes one id from each.
            Assert.Equal(2, inputs.Count);
            Assert.Equal("Stand-in Microphone", inputs[0].deviceName);
            Assert.Equal(0, inputs[0].id);
            Assert.Equal(1, inputs[0].inputChannels);
            Assert.Equal(0, inputs[0].outputChannels);
            Assert.Equal(48000f, inputs[0].sampleRate);
            Assert.Equal("44100,48000", inputs[0].supportedSampleRates);
            Assert.True(inputs[0].defaultDevice);
            Assert.False(inputs[0].bluetooth);
            Assert.Equal("Stand-in Headset Microphone", inputs[1].deviceName);
            Assert.True(inputs[1].bluetooth);

            var outputs = Alrenia.GetOutputDevicesList();
            Assert.Equal(new[] { "Stand-in Speakers", "Stand-in Headphones" }, outputs.Select(d => d.deviceName));
            Assert.Equal(new[] { 2, 3 }, outputs.Select(d => d.id));
            Assert.Equal(2, outputs[1].outputChannels);
            Assert.Equal(44100f, outputs[1].sampleRate);
            Assert.False(outputs[1].defaultDevice);
            Assert.True(outputs[1].bluetooth);
        }

        // Streams

        [Fact]
        public void StreamsStartOnTheChosenDevicesAndStop()
        {
            var info = Alrenia.StartStreamDefault();
            Assert.Equal(Alrenia.VmErrorCode.noError, info.error);
            Assert.Equal("Stand-in Microphone", info.inputDeviceName);
            Assert.Equal("Stand-in Speakers", info.outputDeviceName);
            // Latency equals 256 over the device's sample rate, which is 48000 here and 44100 for
            // the headphones below.
            Assert.Equal(256f / 48000f, info.inputLatency);
            Assert.True(Alrenia.IsRunning());
            Assert.Equal(Alrenia.VmErrorCode.noError, Alrenia.StopStream());
            Assert.False(Alrenia.IsRunning());

            info = Alrenia.StartStream(1, 3);
            Assert.Equal(Alrenia.VmErrorCode.noError, info.error);
            Assert.Equal(1, info.idInputDevice);
            Assert.Equal("Stand-in Headphones", info.outputDeviceName);
            Assert.Equal(256f / 44100f, info.outputLatency);
            Assert.True(Alrenia.IsRunning());
            Alrenia.EnabledFeedback(true);
        }

        [Fact]
        public void StartStreamRefusesUnknownDevicesAndAStoppedEngine()
        {
            // The error names which id is unknown, a separate code covers both, and no failure
            // leaves a stream running.
            Assert.Equal(Alrenia.VmErrorCode.invalidInputDevice, Alrenia.StartStream(99, 2).error);
            Assert.Equal(Alrenia.VmErrorCode.invalidOutputDevice, Alrenia.StartStream(0, 99).error);
            Assert.Equal(Alrenia.VmErrorCode.invalidInputOutputDevices, Alrenia.StartStream(98, 99).error);
            Assert.False(Alrenia.IsRunning());

            Alrenia.DestroyEngine();
            Assert.Equal(Alrenia.VmErrorCode.noInitializatedEngine, Alrenia.StartStreamDefault().error);
            Assert.Equal(Alrenia.VmErrorCode.noInitializatedEngine, Alrenia.StopStream());
        }

        // Recording

        [Fact]
        public unsafe void RecordingSavesTheSamplesProcessedWhileItWasOn()
        {
            var path = Path.GetTempFileName();
            Alrenia.LoadVoice("soft");
            Alrenia.StartRecording();
            Assert.True(Alrenia.IsRecording());
            // Soft halves each sample. Mono samples are stored in order and a stereo frame as left
            // then right, giving 500, -1000, 50, 150.
            Process(1000, -2000);
            short[] left = { 100 }, right = { 300 };
            fixed (short* l = left, r = right)
            {
                Alrenia.Process(l, r, 1);
            }
            Alrenia.StopRecording();
            Assert.False(Alrenia.IsRecording());
            // Processed after StopRecording, so 4000 is absent from the saved file.
            Process(4000);

            Alrenia.SaveRecording(path);
            var saved = File.ReadAllBytes(path);
            // The file holds only bare 16-bit samples, read two bytes at a time in the machine's
            // byte order.
            var samples = Enumerable.Range(0, saved.Length / 2).Select(i => BitConverter.ToInt16(saved, 2 * i));
            Assert.Equal(new short[] { 500, -1000, 50, 150 }, samples);

            Alrenia.ClearRecording();
            Alrenia.SaveRecording(path);
            Assert.Empty(File.ReadAllBytes(path));
            File.Delete(path);
        }

        // DecodeString

        [Fact]
        public void DecodeStringReadsByteWidenedUtf8()
        {
            // Each character counts as one byte, so Ã© becomes 0xC3 0xA9, the UTF-8 encoding of é.
            Assert.Equal("é", Alrenia.DecodeString("Ã©"));
            Assert.Equal("", Alrenia.DecodeString(""));
        }
    }
}
