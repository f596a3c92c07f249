// Stand-in for the Camera Path plug-in's bezier animator: holds its target; no path is played.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public Transform animationTarget;
    public bool isPlaying;

    public void Stop()
    {
        isPlaying = false;
    }
}
