// Stand-in for the depth camera SDK's gesture module: the gesture data that the pipeline hands on.

/// <summary>
/// Gesture module of the pipeline. It reports recognised gestures and the nodes of the tracked body.
/// </summary>
public class PXCMGesture
{
    /// <summary>
    /// A recognised gesture: its label, and whether it is active in this frame.
    /// </summary>
    public struct Gesture
    {
        public bool active;
        public Label label;

        public enum Label
        {
            LABEL_HAND_WAVE,
            LABEL_NAV_SWIPE_LEFT,
            LABEL_NAV_SWIPE_RIGHT,
            LABEL_POSE_THUMB_UP,
            LABEL_POSE_THUMB_DOWN,
            LABEL_POSE_PEACE
        }
    }

    /// <summary>
    /// A tracked node of the body, such as the primary hand.
    /// </summary>
    public struct GeoNode
    {
        public enum Label
        {
            LABEL_BODY_HAND_PRIMARY
        }
    }

    /// <summary>
    /// Gives the data of the node with that label for the user at that index. Standard input
    /// carries no node data, so the node is always empty.
    /// </summary>
    public void QueryNodeData(int user, GeoNode.Label label, out GeoNode data)
    {
        data = new GeoNode();
    }
}
