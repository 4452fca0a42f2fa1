// Stand-in for the depth camera SDK's voice recognition module: the recognition that the pipeline hands on.

/// <summary>
/// Voice recognition module of the pipeline.
/// </summary>
public class PXCMVoiceRecognition
{
    /// <summary>
    /// A recognised utterance, with its text in dictation.
    /// </summary>
    public struct Recognition
    {
        public string dictation;
    }
}
