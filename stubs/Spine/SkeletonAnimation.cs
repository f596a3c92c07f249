// Stand-in for spine-unity's SkeletonDataAsset, SkeletonRenderer and SkeletonAnimation: plays named animations on game time, draws nothing.
using UnityEngine;

public class SkeletonDataAsset
{
    // Seconds each animation lasts; duration[0] is used, 1 s when unset.
    public float[] duration = new float[0];
}

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;

    public virtual void Awake()
    {
        Reset();
    }

    // Rebuilds the skeleton (nothing to build without a renderer).
    public virtual void Reset()
    {
    }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public bool loop;
    public Spine.AnimationState state;
    public string AnimationName { get; set; }
    public bool isPlaying;
    float m_playTime;

    // As in spine-unity, Reset makes a new state (earlier handlers drop off) and starts AnimationName.
    public override void Reset()
    {
        base.Reset();
        state = new Spine.AnimationState();
        isPlaying = !string.IsNullOrEmpty(AnimationName);
        m_playTime = 0;
    }

    void Update()
    {
        if (!isPlaying) return;
        m_playTime += Time.deltaTime;
        float length = skeletonDataAsset != null && skeletonDataAsset.duration != null && skeletonDataAsset.duration.Length > 0 ? skeletonDataAsset.duration[0] : 1f;
        if (loop)
        {
            if (m_playTime >= length) m_playTime -= length;
            return;
        }
        if (m_playTime < length) return;
        isPlaying = false;
        state.RaiseEnd(0);
    }
}
