/*
 * Runs the engine once from the command line: it starts the engine with the given bundle id and
 * key, then prints the presets and devices. Next it loads the "loud" voice, opens a stream on the
 * default devices and processes four samples in place while recording, saving the recording to the
 * given file. Finally it stops the stream and destroys the engine. Results are printed, not
 * checked, so every later step runs whatever earlier calls returned.
 */
using System;
using DalvoLor;

// Usage: Example <bundle id> <key> <recording file>
class Program
{
    /// <summary>
    /// Marked unsafe because the samples are pinned and handed to the engine as a raw pointer
    /// below.
    /// </summary>
    static unsafe int Main(string[] args)
    {
        // Any argument count other than three prints usage and exits with code 1 before the engine
        // is touched.
        if (args.Length != 3)
        {
            Console.WriteLine("Usage: Example <bundle id> <key> <recording file>");
            return 1;
        }

        // Held for as long as the engine may call it.
        Alrenia.ErrorCallback callback = (ref Alrenia.SessionStatus status) =>
            Console.WriteLine("Session: {0} (processing: {1}) {2}", status.status, status.processing, status.errorMessage);
        Console.WriteLine("InitEngine: {0}", Alrenia.InitEngine(args[0], args[1], callback));
        Console.WriteLine("Session now: {0}", Alrenia.GetSession().status);

        Console.WriteLine("Presets: {0}", string.Join(", ", Alrenia.GetPresetsList()));
        foreach (var device in Alrenia.GetInputDevicesList())
            Console.WriteLine("Input device {0}: {1}{2}", device.id, device.deviceName, device.defaultDevice ? " (default)" : "");
        foreach (var device in Alrenia.GetOutputDevicesList())
            Console.WriteLine("Output device {0}: {1}{2}", device.id, device.deviceName, device.defaultDevice ? " (default)" : "");

        Console.WriteLine("LoadVoice(loud): {0}", Alrenia.LoadVoice("loud"));
        Console.WriteLine("Current voice: {0}", Alrenia.GetCurrentVoice());

        var stream = Alrenia.StartStreamDefault();
        Console.WriteLine("Stream: {0}, {1} -> {2}, running: {3}", stream.error, stream.inputDeviceName, stream.outputDeviceName, Alrenia.IsRunning());

        short[] samples = { 0, 1000, -1000, 20000 };
        Console.WriteLine("Before: {0}", string.Join(" ", samples));
        // Recording is on only around the Process call, so the samples passed to Process are the
        // ones captured for saving.
        Alrenia.StartRecording();
        fixed (short* data = samples)
        {
            Alrenia.Process(data, (uint)samples.Length);
        }
        Alrenia.StopRecording();
        Console.WriteLine("After:  {0}", string.Join(" ", samples));
        Alrenia.SaveRecording(args[2]);
        Console.WriteLine("Recording saved to {0}", args[2]);

        // The stream is stopped before DestroyEngine, reversing the order in which they were
        // started.
        Console.WriteLine("StopStream: {0}", Alrenia.StopStream());
        Alrenia.DestroyEngine();
        return 0;
    }
}
