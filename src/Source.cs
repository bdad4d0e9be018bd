namespace DalvoLor
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Reflection;
    using System.Linq;
    using DalvoLor.Properties.x64;


    // Wrapper class around unmanaged code in AlreniaSDK.dll, which was compiled from native C++ code.
    internal class InternalDll
    {
        /// <summary>
        ///
        /// Inits the engine.
        /// Returns 0. otherwise returns error code.
        ///
        /// </summary>
        /// <param name="Key"> domain associated to the Alrenia SDK ClientID, you can find it in the alrenia developer portal </param>
        /// <param name="ErrorCallback"> notify if there was any error encountered while checking session or pushing the audio. Check SessionStatus struct for more info </param>
        /// <param name="vac_mode">(optional)from value 0 to value 13 </param>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Alrenia.VmErrorCode InitEngine(
            [MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] String Bundle_ID,
            [MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] String Key,
            Alrenia.ErrorCallback ErrorCallback,
            int vac_mode = 0);

        /// <summary>

        /// Destroys the engine.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void DestroyEngine();

        /// <summary>
        ///
        /// Loads the voice.
        ///
        /// </summary>
        /// <returns>Returns 0. otherwise returns error code.  </returns>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Alrenia.VmErrorCode LoadVoice(
            [MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] String voice);

        /// <summary>
        ///
        /// Gets the current voice. if no voice is loaded empty str will be returned
        ///
        /// </summary>
        /// <returns> The voice. otherwise null </returns>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.LPStr)]
        internal static extern string GetCurrentVoice();

        /// <summary>
        ///
        /// Gets the number of presets.
        ///
        /// Returns: The number of presets.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetNumberOfPresets();

        /// <summary>
        ///
        /// Gets the presets names.
        ///
        /// </summary>
        /// <returns>Returns 0. otherwise returns error code.  </returns>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Alrenia.VmErrorCode GetPresetsNames(
            [MarshalAs(UnmanagedType.LPArray)] IntPtr[] presets, int numberOfPresets);

        /// <summary>
        ///
        /// Process the buffer.
        ///
        /// </summary>
        /// <param name="mData">          Buffer of data to be processed.  </param>
        /// <param name="inNumberFrames"> Number of frames. frames = Mono Buffer Size / sizeof(data type). (Max is 4096 or 0.1 Seconds.)</param>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern void ProcessBuffer(
            short* mData, uint inNumberFrames);

        /// <summary>
        /// Takes separate left and right buffers. Each must hold inNumberFrames samples.
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal unsafe static extern void ProcessStereoBuffer(
            short* lData, short* rData, uint inNumberFrames);

        /// <summary>
        ///
        /// Sets the sample rate.
        ///
        /// </summary>
        /// <param name="sampleRate"> The sample rate. </param>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetSampleRate(float sampleRate);

        /// <summary>
        ///
        /// Gets the sample rate.
        ///
        /// Returns: The sample rate.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern float GetSampleRate();

        /// <summary>
        ///
        /// Sets the background sounds enabled.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetBackgroundSoundsEnabled(bool enabled);

        /// <summary>
        ///
        /// Gets the session status.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetSessionStatus();

        /// <summary>
        ///
        /// Starts stream using default devices.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr StartStreamDefault();

        /// <summary>
        ///
        /// Starts a stream with selected devices.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr StartStream(int idInDevice, int idOutDevice, int shared = 0);

        /// <summary>
        ///
        /// Stop stream
        ///

        /// </summary>
        /// <returns> Returns 0. otherwise returns error code. </returns>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Alrenia.VmErrorCode StopStream();

        /// <summary>
        ///
        /// Check if the stream is running.
        ///

        /// </summary>
        /// <returns> true if running. otherwise false. </returns>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool IsRunning();

        /// <summary>
        ///
        /// Gets the input devices.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetInputDevices(IntPtr length);

        /// <summary>
        ///
        /// Gets the output devices.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetOutputDevices(IntPtr length);

        /// <summary>
        ///
        /// Enabled feedback.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void EnabledFeedback(bool feedback);

        /// <summary>
        /// Returns a plain int rather than VmErrorCode. The name is passed as ANSI.
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SetValue(
            [MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string name, float value);

        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetPublicParameters();

        /// <summary>
        ///
        /// Inits the record buffer
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void StartRecording();

        /// <summary>
        ///
        /// Determines if recording is active

        /// </summary>
        /// <returns> True if recording, False if not recording </returns>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool IsRecording();

        /// <summary>
        ///
        /// Clears the recording.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ClearRecording();

        /// <summary>
        ///
        /// Stop recording
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void StopRecording();

        /// <summary>
        ///
        /// Saves the recording.
        ///
        /// </summary>
        [DllImport(@"AlreniaSDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SaveRecording(
            [MarshalAs(UnmanagedType.LPStr, SizeConst = 256)] string path);

        /*------- META-METHODS -------*/
        internal static void ExtractEmbeddedDlls(string dllName, byte[] resourceBytes)
        {
            // Runs before the first call into AlreniaSDK.dll. The loader resolves the library on
            // that first call, so the copy and the PATH entry must already be in place.
            var assembly = Assembly.GetExecutingAssembly();
            var assemblyName = assembly.GetName();


            // Gives each assembly name, architecture and version its own folder, e.g.
            // "DalvoLor.Amd64.1.0.0.0". A new build therefore never reuses an older build's copy.
            tempFolder = string.Format("{0}.{1}.{2}", assemblyName.Name, assemblyName.ProcessorArchitecture, assemblyName.Version);

            var dllDir = Path.Combine(Path.GetTempPath(), tempFolder);

            if (!Directory.Exists(dllDir))
            {
                Directory.CreateDirectory(dllDir);
            }

            // Only this process's PATH is read and changed. The DLL search falls back to PATH when
            // the library is not found earlier in the loader's search order.
            var path = Environment.GetEnvironmentVariable("PATH");
            var paths = path.Split(';');
            var exists = false;
            foreach (var p in paths)
            {
                // The match is exact and case-sensitive. An entry that differs only in case or a
                // trailing separator counts as absent, and the folder is prepended again.
                if (p == dllDir)
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                // The folder is put first so this copy is found before any other AlreniaSDK.dll
                // listed on PATH.
                Environment.SetEnvironmentVariable(
                    "PATH", string.Format("{0};{1}", dllDir, path));
            }

            var dllFile = Path.Combine(dllDir, dllName);

            var needWriteFile = true;
            if (File.Exists(dllFile))
            {
                byte[] destBytes = File.ReadAllBytes(dllFile);
                // SequenceEqual also compares lengths, so a truncated or different file is
                // rewritten. An identical file is left alone.
                if (resourceBytes.SequenceEqual(destBytes))
                {
                    needWriteFile = false;
                }
            }

            if (needWriteFile)
            {
                // Writing is skipped when the bytes match, so a copy already loaded by another
                // process is not touched. Overwriting a loaded DLL throws on Windows.
                File.WriteAllBytes(dllFile, resourceBytes);
            }
        }

        static String tempFolder = "";
    }


    /// <summary>
    /// Static facade over InternalDll. Apart from InitEngine, which extracts the library first,
    /// each member forwards one native call.
    /// </summary>
    public class Alrenia
    {
        /// <summary>
        ///
        /// Gets the presets list.
        ///
        /// </summary>
        public static List<string> GetPresetsList()
        {
            int numberOfPresets = GetNumberOfPresets();
            // A count of 0 gives an empty list. A negative count throws before the native call.
            IntPtr[] presets = new IntPtr[numberOfPresets];

            // IntPtr is blittable, so the array is pinned, not copied, and the native writes land
            // in it. The returned error code is not checked, and the string pointers are not freed
            // here.
            InternalDll.GetPresetsNames(presets, numberOfPresets);

            List<string> presetsList = new List<string>();

            for (int i = 0; i < numberOfPresets; i++)
            {
                // Copies each name as ANSI. A zero pointer gives a null entry.
                string presetName = Marshal.PtrToStringAnsi(presets[i]);
                presetsList.Add(presetName);
            }

            return presetsList;
        }

        /// <summary>
        ///
        /// Decodes the string.
        ///

        /// </summary>
        /// <returns> The string. </returns>
        public static string DecodeString(string wrongString)
        {
            // Reverses a per-byte widening. Each char keeps only its low 8 bits, then the bytes
            // are read as UTF-8. Example: "Ã©" (0xC3, 0xA9) becomes "é". An empty string gives an
            // empty string.
            byte[] characters = new byte[wrongString.Length];
            for (int i = 0; i < wrongString.Length; ++i)
            {
                characters[i] = (byte)wrongString[i];
            }
            return Encoding.UTF8.GetString(characters, 0, characters.Length);
        }

        /// <summary>
        ///
        /// Gets the input devices list.
        ///
        /// </summary>
        public static List<InputDeviceInfo> GetInputDevicesList()
        {
            // AllocHGlobal does not zero the slot, so the count is only meaningful if the native
            // call writes it.
            IntPtr len = Marshal.AllocHGlobal(sizeof(int));
            IntPtr info = InternalDll.GetInputDevices(len);

            int length = Marshal.ReadInt32(len, 0);

            var list = new List<InputDeviceInfo>();
            // The native result is a contiguous array of structs. The stride is Marshal.SizeOf, so
            // the managed layout must match the native one field for field. With a count of 0,
            // info is never read.
            for (int i = 0; i < length; i++)
            {
                var deviceInfo = (InputDeviceInfo)Marshal.PtrToStructure(info, typeof(InputDeviceInfo));
                deviceInfo.deviceName = DecodeString(deviceInfo.deviceName);
                list.Add(deviceInfo);
                info += Marshal.SizeOf(typeof(InputDeviceInfo));
            }
            // Only the count slot is owned here. The device array returned by native code is not
            // freed by this method.
            Marshal.FreeHGlobal(len);
            return list;
        }

        /// <summary>
        ///
        /// Gets the output devices list.
        ///
        /// </summary>
        public static List<OutputDeviceInfo> GetOutputDevicesList()
        {
            IntPtr len = Marshal.AllocHGlobal(sizeof(int));
            IntPtr info = InternalDll.GetOutputDevices(len);

            int length = Marshal.ReadInt32(len, 0);

            var list = new List<OutputDeviceInfo>();
            for (int i = 0; i < length; i++)
            {
                var deviceInfo = (OutputDeviceInfo)Marshal.PtrToStructure(info, typeof(OutputDeviceInfo));
                deviceInfo.deviceName = DecodeString(deviceInfo.deviceName);
                list.Add(deviceInfo);
                // Same stride rule as the input list. Any layout change to OutputDeviceInfo must
                // match the native struct.
                info += Marshal.SizeOf(typeof(OutputDeviceInfo));
            }
            Marshal.FreeHGlobal(len);
            return list;
        }

        /// <summary>
        ///
        /// Gets the session.
        ///
        /// </summary>
        public static SessionStatus GetSession()
        {
            IntPtr info = InternalDll.GetSessionStatus();
            // The struct is copied out of native memory. The pointer stays owned by the library
            // and is not freed.
            return (SessionStatus)Marshal.PtrToStructure(info, typeof(SessionStatus));
        }

        /// <summary>
        ///
        /// Process the buffer.
        ///
        /// </summary>
        /// <param name="mData">          Buffer of data to be processed.  </param>
        /// <param name="inNumberFrames"> Number of frames. frames = Mono Buffer Size / sizeof(data type). (Max is 4096 or 0.1 Seconds.)</param>
        public static unsafe void Process(short* mData, uint inNumberFrames)
        {
            // mData must hold at least inNumberFrames shorts, up to the 4096-frame limit given
            // above.
            InternalDll.ProcessBuffer(mData, inNumberFrames);
        }

        public static unsafe void Process(short* lData, short* rData, uint inNumberFrames)
        {
            // Both channel buffers must hold at least inNumberFrames shorts each.
            InternalDll.ProcessStereoBuffer(lData, rData, inNumberFrames);
        }

        /// <summary>
        /// Marshaled as StdCall, while the imports themselves are Cdecl. The native caller must use
        /// the matching convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ErrorCallback([MarshalAs(UnmanagedType.Struct)] ref SessionStatus SessionStatus);

        /// <summary>
        /// Values below zero are failures, and 0 is success. 1 is also not a failure: it reports a
        /// stream opened in shared mode.
        /// </summary>
        public enum VmErrorCode
        {
            startedinsharedmode                 =  1,
            noError                             =  0,
            undefinedError                      = -1,
            invalidInputDevice                  = -100,
            invalidOutputDevice                 = -99,
            invalidInputOutputDevices           = -98,
            inputStreamError                    = -97,
            outputStreamError                   = -96,
            VADStreamError                      = -95,
            noDevices                           = -94,
            noInputDevice                       = -93,
            noOutputDevice                      = -92,
            noVirtualDevice                     = -91,
            invalidInputSampleRate              = -90,
            noInitializatedEngine               = -89,
            invalidString                       = -88,
            incompatibleInputDevice             = -87,
            inputDeviceInUse                    = -86,
        }

        public enum SessionStatusCode
        {
            validSession                    = 0,
            notInitiatedSession             = -100,
            waitingFirstCheck               = -99,
            waitingNextCheck                = -98,
            invalidSession                  = -97,
            uncheckedSession                = -96,
        }


        public struct InputDeviceInfo
        {
            /// <summary>
            /// ByValTStr with the default ANSI charset is an inline 255-byte field. It is not a
            /// pointer, and its size sets every following field offset.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string deviceName;
            public int id;
            public int inputChannels;
            public int outputChannels;
            public float sampleRate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string supportedSampleRates;
            /// <summary>
            /// A bool in a marshaled struct defaults to a 4-byte BOOL, so the native fields must be
            /// 4 bytes wide.
            /// </summary>
            public bool defaultDevice;
            public bool bluetooth;
        }

        public struct OutputDeviceInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string deviceName;
            public int id;
            public int inputChannels;
            public int outputChannels;
            public float sampleRate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string supportedSampleRates;
            public bool defaultDevice;
            public bool bluetooth;
        }

        /// <summary>
        /// Matches the layout the native side passes to ErrorCallback and returns from
        /// GetSessionStatus.
        /// </summary>
        public struct SessionStatus
        {
            public SessionStatusCode status;
            public bool processing;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string errorMessage;
        }

        /// <summary>
        /// The error field carries a VmErrorCode for the start attempt. Device names arrive
        /// byte-widened and are run through DecodeString.
        /// </summary>
        public struct StreamInfo
        {
            public float inputLatency;
            public float outputLatency;
            public int idInputDevice;
            public int idOutputDevice;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string inputDeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
            public string outputDeviceName;
            public int paError;
            public VmErrorCode error;
        }

        public static VmErrorCode InitEngine(
            string Bundle_ID,
            string Key,
            ErrorCallback ErrorCallback,
            int VACmode = 0)
        {
            // Extraction has to come before InternalDll.InitEngine, the first P/Invoke into the
            // library.
            InternalDll.ExtractEmbeddedDlls("AlreniaSDK.dll", DLL64.AlreniaSDK);
            // The native side may keep ErrorCallback. The marshaled function pointer does not keep
            // the delegate alive, so the caller must hold a reference for as long as the engine
            // can call it.
            return InternalDll.InitEngine(Bundle_ID, Key, ErrorCallback, VACmode);
        }

        /// <summary>
        ///
        /// Destroys the engine.
        ///
        /// </summary>
        public static void DestroyEngine()
        {
            InternalDll.DestroyEngine();
        }

        /// <summary>
        ///
        /// Loads the voice.
        ///
        /// </summary>
        /// <returns>Returns 0. otherwise returns error code.  </returns>
        public static VmErrorCode LoadVoice(String voice)
        {
            return InternalDll.LoadVoice(voice);
        }

        /// <summary>
        ///
        /// Gets the current voice. if no voice is loaded empty str will be returned
        ///
        /// </summary>
        /// <returns> The voice. </returns>
        public static string GetCurrentVoice()
        {
            // The marshaler copies the returned text and frees the native pointer with
            // CoTaskMemFree. The library must hand out memory allocated that way.
            return InternalDll.GetCurrentVoice();
        }

        public static int GetNumberOfPresets()
        {
            return InternalDll.GetNumberOfPresets();
        }

        /// <summary>
        ///
        /// Sets the sample rate.
        ///
        /// </summary>
        /// <param name="sampleRate"> The sample rate. </param>
        public static void SetSampleRate(float sampleRate)
        {
            InternalDll.SetSampleRate(sampleRate);
        }

        /// <summary>
        ///
        /// Gets the sample rate.
        ///
        /// </summary>
        /// <returns> The sample rate. </returns>
        public static float GetSampleRate()
        {
            return InternalDll.GetSampleRate();
        }

        /// <summary>
        ///
        /// Sets the background sounds enabled.
        ///
        /// </summary>
        /// <param name="enabled"> true to enable, false to disable. </param>
        public static void SetBackgroundSoundsEnabled(bool enabled)
        {
            InternalDll.SetBackgroundSoundsEnabled(enabled);
        }

        /// <summary>
        ///
        /// Starts a stream.
        ///
        /// </summary>
        public static StreamInfo StartStreamDefault()
        {
            IntPtr info = InternalDll.StartStreamDefault();
            // The returned struct is copied. Its native memory is not freed here.
            var streamInfo = (StreamInfo)Marshal.PtrToStructure(info, typeof(StreamInfo));
            streamInfo.inputDeviceName = DecodeString(streamInfo.inputDeviceName);
            streamInfo.outputDeviceName = DecodeString(streamInfo.outputDeviceName);
            return streamInfo;
        }

        /// <summary>
        ///
        /// Starts stream.
        ///
        /// </summary>
        public static StreamInfo StartStream(int idInDevice, int idOutDevice)
        {
            // shared is left at its default 0. Default values of extern parameters are filled in
            // at the call site.
            IntPtr info = InternalDll.StartStream(idInDevice, idOutDevice);
            var streamInfo = (StreamInfo)Marshal.PtrToStructure(info, typeof(StreamInfo));
            streamInfo.inputDeviceName = DecodeString(streamInfo.inputDeviceName);
            streamInfo.outputDeviceName = DecodeString(streamInfo.outputDeviceName);
            return streamInfo;
        }

        /// <summary>
        ///
        /// Sets a parameter.
        ///
        /// </summary>
        public static int SetValue(string name, float value)
        {
            return InternalDll.SetValue(name, value);
        }

        /// <summary>
        ///
        /// Gets the public parameters.
        ///
        /// </summary>
        public static string GetPublicParameters()
        {
            // A zero pointer gives null. The native string is copied, not freed.
            return Marshal.PtrToStringAnsi(InternalDll.GetPublicParameters());
        }

        /// <summary>
        ///
        /// Stop stream
        ///

        /// </summary>
        /// <returns> Returns 0. otherwise returns error code. </returns>
        public static VmErrorCode StopStream()
        {
            return InternalDll.StopStream();
        }

        /// <summary>
        ///
        /// Check if the stream is running.
        ///

        /// </summary>
        /// <returns> true if running. otherwise false. </returns>
        public static bool IsRunning()
        {
            return InternalDll.IsRunning();
        }

        /// <summary>
        ///
        /// Determines if recording is active

        /// </summary>
        /// <returns> True if recording, False if not recording  </returns>
        public static bool IsRecording()
        {
            return InternalDll.IsRecording();
        }

        /// <summary>
        ///
        /// Clear all recorded data.
        ///
        /// </summary>
        public static void ClearRecording()
        {
            InternalDll.ClearRecording();
        }

        /// <summary>
        ///
        /// allows audio to be heard without processing.
        ///
        /// </summary>
        /// <param name="feedback"> bool value true to enable. </param>
        public static void EnabledFeedback(bool feedback)
        {
            InternalDll.EnabledFeedback(feedback);
        }

        /// <summary>
        ///
        /// Start Recording
        ///
        /// </summary>
        public static void StartRecording()
        {
            InternalDll.StartRecording();
        }

        /// <summary>
        ///
        /// Stop Recording
        ///
        /// </summary>
        public static void StopRecording()
        {
            InternalDll.StopRecording();
        }

        /// <summary>
        ///
        /// Save Recording in a bin file
        ///
        /// </summary>
        /// <param name="path">  The path to save the recording </param>
        public static void SaveRecording(string path)
        {
            InternalDll.SaveRecording(path);
        }
    }
}
