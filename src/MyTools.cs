/*
 * Gameplay helpers. One runs a camera tour that travels to an organ, switches it on or off there
 * and returns to the hero. The other two set the layer of the hero or pet object held by
 * GameingController.Instance.
 */
using UnityEngine;
using DG.Tweening;

public static class MyTools
{
    //镜头移到机关的时间、停留时间 (a showTarget's LookOrganControl sets its own)
    private const float s_camMoveTime = 1f;
    private const float s_camStayTime = 1f;

    /// <summary>
    /// The camera waits at the hero, moves to showTarget, opens (cam.isOpenOrgan) or closes the
    /// organ there, stays, then goes back to the hero.
    /// </summary>
    public static void setCamTarget(BearCameraController cam, Transform showTarget, OrganBase organ)
    {
        LookOrganControl look = showTarget.GetComponent<LookOrganControl>();
        // The times come from the target's LookOrganControl when it has one. Otherwise there is no
        // wait at the hero and the 1 s defaults apply, for 3 s in all: move 1, stay 1, back 1.
        float waitPlayerTime = look != null ? look.waitPlayerTimeMax : 0f;
        float moveToOrganTime = look != null ? look.moveToOrganTimeMax : s_camMoveTime;
        float waitOrganTime = look != null ? look.waitOrganTimeMax : s_camStayTime;
        float moveBackPlayerTime = look != null ? look.moveBackPlayerTimeMax : s_camMoveTime;
        // isCamLookOrgan stays true and cam.target stays null for the whole tour. Only the last
        // callback resets them, so if the return move never completes they stay set.
        BearCameraController.isCamLookOrgan = true;
        cam.target = null;
        cam.transform.DOMove(showTarget.position + cam.m_offset, moveToOrganTime).SetDelay(waitPlayerTime).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            if (cam.isOpenOrgan)
            {
                organ.activation();
            }
            else
            {
                organ.deactivation();
            }
            // The hero's position is read when the first move ends, so the camera returns to where
            // the hero is then, not where it was at the start.
            Transform player = GameingController.Instance.PlayerControllerMemory.transform;
            cam.transform.DOMove(player.position + cam.m_offset, moveBackPlayerTime).SetDelay(waitOrganTime).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                cam.target = player;
                BearCameraController.isCamLookOrgan = false;
            });
        });
    }

    public static void SetPetLayerMask(int layer)
    {
        GameingController.Instance.PenguinControllerMemory.gameObject.layer = layer;
    }

    public static void SetPlayerLayerMask(int layer)
    {
        GameingController.Instance.PlayerControllerMemory.gameObject.layer = layer;
    }
}
