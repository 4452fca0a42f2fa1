// Stand-in for the depth camera SDK's pipeline: it reads the camera's frames from standard input.
using System;

/// <summary>
/// Pipeline that runs the enabled modules over the camera's frames and calls the handlers below.
/// With no camera, each line of standard input is one frame: "gesture LABEL_NAV_SWIPE_LEFT",
/// "voice next tab", "disconnect", "reconnect", or an empty line for a frame with nothing in it.
/// </summary>
public class UtilMPipeline : IDisposable
{
    private PXCMGesture _gesture;
    private bool _voiceRecognitionEnabled;

    public void EnableGesture()
    {
        this._gesture = new PXCMGesture();
    }

    public void EnableVoiceRecognition()
    {
        this._voiceRecognitionEnabled = true;
    }

    /// <summary>
    /// Returns the gesture module, or null when it is not enabled.
    /// </summary>
    public PXCMGesture QueryGesture()
    {
        return this._gesture;
    }

    public virtual void OnGesture(ref PXCMGesture.Gesture data)
    {
    }

    public virtual void OnRecognized(ref PXCMVoiceRecognition.Recognition data)
    {
    }

    /// <summary>
    /// Returning true keeps waiting for the camera; false ends the frame loop.
    /// </summary>
    public virtual bool OnDisconnect()
    {
        return true;
    }

    public virtual void OnReconnect()
    {
    }

    /// <summary>
    /// Called after each frame. Returning false ends the frame loop.
    /// </summary>
    public virtual bool OnNewFrame()
    {
        return true;
    }

    /// <summary>
    /// Reads frames until OnNewFrame or OnDisconnect returns false or the input ends. A gesture
    /// line is handed on only when gestures are enabled and the label is known, a voice line only
    /// when voice recognition is enabled.
    /// </summary>
    public void LoopFrames()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1);

            PXCMGesture.Gesture.Label label;
            if (command == "gesture" && this._gesture != null && Enum.TryParse(rest, out label))
            {
                var gesture = new PXCMGesture.Gesture { active = true, label = label };
                this.OnGesture(ref gesture);
            }
            else if (command == "voice" && this._voiceRecognitionEnabled)
            {
                var recognition = new PXCMVoiceRecognition.Recognition { dictation = rest };
                this.OnRecognized(ref recognition);
            }
            else if (command == "disconnect" && !this.OnDisconnect())
            {
                return;
            }
            else if (command == "reconnect")
            {
                this.OnReconnect();
            }

            if (!this.OnNewFrame())
                return;
        }
    }

    public void Dispose()
    {
        this._gesture = null;
        this._voiceRecognitionEnabled = false;
    }
}
