/*
 * Bridges a camera pipeline to the application: the base UtilMPipeline calls the overridden hooks,
 * and this class re-raises gesture labels and voice dictation through its two events. The
 * constructor turns on gesture and voice recognition. The disconnect and reconnect hooks share
 * device_lost so the disconnect message prints once per loss. The frame hook counts frames to end
 * the run.
 */
using System;

namespace Test
{
    class GestureNavigator : UtilMPipeline
    {
        protected int nframes;
        protected bool device_lost;

        public GestureNavigator()
            : base()
        {
            EnableGesture();
            EnableVoiceRecognition();
            nframes = 0;
            device_lost = false;
        }
        /// <summary>
        /// Only active gestures with one of six labels are forwarded, each passed unchanged to
        /// ApplicationGestureAlertEvent; other labels and inactive data are dropped, as is
        /// everything when no handler is subscribed.
        /// </summary>
        public override void OnGesture(ref PXCMGesture.Gesture data)
        {
            if (data.active)
            {
                if (ApplicationGestureAlertEvent == null)
                {
                    return;
                }
                if (data.label == PXCMGesture.Gesture.Label.LABEL_HAND_WAVE)
                {
                    ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_HAND_WAVE);
                }
                else if (data.label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT)
                {
                    ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_RIGHT);
                }
                else if (data.label == PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT)
                {
                    ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_NAV_SWIPE_LEFT);
                }
                else if (data.label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN)
                {
                    ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_DOWN);
                }
                else if (data.label == PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP)
                {
                    ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_POSE_THUMB_UP);
                }
                else if (data.label == PXCMGesture.Gesture.Label.LABEL_POSE_PEACE)
                {
                    ApplicationGestureAlertEvent.Invoke(PXCMGesture.Gesture.Label.LABEL_POSE_PEACE);
                }
            }
        }

        public delegate void ApplicationVoiceRecognize(string command);
        public event ApplicationVoiceRecognize ApplicationVoiceOnRecognized;

        /// <summary>
        /// Forwards the recognized dictation text to subscribers, doing nothing when none are
        /// attached.
        /// </summary>
        public override void OnRecognized(ref PXCMVoiceRecognition.Recognition data)
        {
            if (ApplicationVoiceOnRecognized != null)
                ApplicationVoiceOnRecognized.Invoke(data.dictation);
        }
        public delegate void ApplicationGestureAlert(PXCMGesture.Gesture.Label label);
        public event ApplicationGestureAlert ApplicationGestureAlertEvent;

        /// <summary>
        /// device_lost stays true until OnReconnect clears it, so repeated disconnect calls print
        /// once; the base result is passed back to the pipeline.
        /// </summary>
        public override bool OnDisconnect()
        {
            if (!device_lost) System.Console.WriteLine("Device disconnected");
            device_lost = true;
            return base.OnDisconnect();
        }

        public override void OnReconnect()
        {
            System.Console.WriteLine("Device reconnected");
            device_lost = false;
        }

        public override bool OnNewFrame()
        {
            PXCMGesture gesture = QueryGesture();

            PXCMGesture.GeoNode ndata;
            gesture.QueryNodeData(0, PXCMGesture.GeoNode.Label.LABEL_BODY_HAND_PRIMARY, out ndata);

            // The counter is pre-incremented, so frames 1 to 49999 return true and the 50000th
            // returns false, which tells the pipeline to stop.
            if (++nframes < 50000) return true;
            return false;
        }
    }
}
