namespace PSXVCD
{
    /// <summary>
    /// A file queued for conversion; Debugger.log names its log after text and skips repeats of
    /// lastDebugMessage.
    /// </summary>
    public class FileToConvert
    {
        public string text;
        public string lastDebugMessage = "";
    }
}
