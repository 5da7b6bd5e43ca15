/*
 * Declares shared types: a callback carrying data received from a ProcessCaller, enums for file,
 * flag and track data kinds, and a progress-reporting contract.
 */
using PSXVCD.Tools;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;

namespace PSXVCD
{
    public delegate void DataReceivedHandler(ProcessCaller sender, DataReceivedEventArgs e);

    public enum FileType
    {
        BINARY,
        MOTOROLA,
        AIFF,
        WAVE,
        MP3
    }

    public enum Flags
    {
        DCP,
        CH4,
        PRE,
        SCMS,
        DATA,
        NONE
    }

    /// <summary>
    /// Values follow cue-sheet TRACK modes; the number after each mode is the sector size in bytes.
    /// </summary>
    public enum DataType
    {
        AUDIO,
        CDG,
        MODE1_2048,
        MODE1_2352,
        MODE2_2336,
        MODE2_2352,
        CDI_2336,
        CDI_2352
    }

    public interface IProgress<T>
    {
        BackgroundWorker converter { get; set; }
        FileToConvert file { get; set; }
        void Report(double v);
    }
}
