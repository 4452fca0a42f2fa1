/*
 * Drives GestureNavigator through LoopFrames, feeding frames as a script on standard input and
 * recording every raised gesture label and voice phrase in one list. xUnit builds a new instance
 * for each test, and Dispose restores the console reader and writer saved at construction, so a
 * swapped Console.In or Console.Out does not reach later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Test
{
    /// <summary>
    /// Drives GestureNavigator as the window does, with the camera's frames as lines of standard
    /// input. One class, since the tests swap Console.In and Console.Out.
    /// </summary>
    public class GestureNavigatorTests : IDisposable
    {
        private readonly TextReader _in = Console.In;
        private readonly TextWriter _out = Console.Out;
        private readonly List<string> _raised = new List<string>();
        private readonly GestureNavigator _navigator = new GestureNavigator();

        public GestureNavigatorTests()
        {
            // One list for both events keeps gestures and phrases in the order they were raised.
            this._navigator.ApplicationGestureAlertEvent += label => this._raised.Add(label.ToString());
            this._navigator.ApplicationVoiceOnRecognized += command => this._raised.Add(command);
        }

        public void Dispose()
        {
            Console.SetIn(this._in);
            Console.SetOut(this._out);
        }

        private void Loop(string script)
        {
            Console.SetIn(new StringReader(script));
            this._navigator.LoopFrames();
        }

        [Fact]
        public void HandsOnEachGestureAndPhraseInOrder()
        {
            // The empty line is a frame with nothing in it; it must raise nothing and not disturb
            // the order.
            this.Loop("gesture LABEL_HAND_WAVE\ngesture LABEL_NAV_SWIPE_LEFT\nvoice next tab\n\n" +
                "gesture LABEL_NAV_SWIPE_RIGHT\ngesture LABEL_POSE_THUMB_UP\ngesture LABEL_POSE_THUMB_DOWN\n" +
                "voice www.example.com\ngesture LABEL_POSE_PEACE\n");

            Assert.Equal(new[] { "LABEL_HAND_WAVE", "LABEL_NAV_SWIPE_LEFT", "next tab", "LABEL_NAV_SWIPE_RIGHT",
                "LABEL_POSE_THUMB_UP", "LABEL_POSE_THUMB_DOWN", "www.example.com", "LABEL_POSE_PEACE" }, this._raised);
        }

        [Fact]
        public void InactiveOrUnknownGestureRaisesNothing()
        {
            var inactive = new PXCMGesture.Gesture { active = false, label = PXCMGesture.Gesture.Label.LABEL_HAND_WAVE };
            var unknown = new PXCMGesture.Gesture { active = true, label = (PXCMGesture.Gesture.Label)99 };

            // Called directly, since LoopFrames always marks the gestures it hands on as active.
            this._navigator.OnGesture(ref inactive);
            this._navigator.OnGesture(ref unknown);

            Assert.Empty(this._raised);
        }

        [Fact]
        public void ReportsEachLossOfTheDeviceOnce()
        {
            var output = new StringWriter();
            Console.SetOut(output);

            // The second disconnect comes before any reconnect and is expected to print nothing.
            this.Loop("disconnect\ndisconnect\nreconnect\ndisconnect\n");

            Assert.Equal(new[] { "Device disconnected", "Device reconnected", "Device disconnected" },
                output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void StopsByItselfAtTheFiftyThousandthFrame()
        {
            var script = new StringBuilder();
            // With 49999 empty frames first, the wave falls on frame 50000 and must be raised,
            // while the peace pose after it must not, so the loop is expected to end after that
            // frame.
            script.Append('\n', 49999);
            script.Append("gesture LABEL_HAND_WAVE\ngesture LABEL_POSE_PEACE\n");

            this.Loop(script.ToString());

            Assert.Equal(new[] { "LABEL_HAND_WAVE" }, this._raised);
        }
    }
}
