/*
 * Thorn that moves up and down below its owning Sunkens using two DOTween moves that chain each
 * other, and asks the owner to damage the player on contact. Initlization kills any running tweens
 * before starting, so repeated calls keep a single loop. setActivation and setPause stop the loop
 * and let Update sink the thorn toward 1 unit below the owner. setPlay resumes the loop from the
 * down leg.
 */
using UnityEngine;
using DG.Tweening;

public class SunkensThorn : OrganBase
{

    internal Sunkens m_sunkens;
    private bool unActivation = false;

    public void Start()
    {
        InitBase();
        ItemSceneController.Instance.OrganList.Add(this);
    }

    public void Initlization(Sunkens sunkens)
    {
        m_sunkens = sunkens;
        DOTween.Kill(transform);
        up();
    }

    private void up()
    {
        // The up leg ends 0.039 above the owner and the down leg 1 below it, each taking 1 second
        // with InExpo easing.
        Vector3 endVec = m_sunkens.transform.position + new Vector3(0, 0.039f, 0);
        transform.DOMove(endVec, 1).SetEase(Ease.InExpo).OnComplete(down);
    }

    private void down()
    {
        Vector3 endVec = m_sunkens.transform.position + new Vector3(0, -1, 0);
        transform.DOMove(endVec, 1).SetEase(Ease.InExpo).OnComplete(up);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "Player")
        {
            Attack();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.collider.tag == "Player")
        {

        }
    }

    private void Attack()
    {
        m_sunkens.Attack();
    }

    public void Update()
    {
        if (unActivation)
        {
            Vector3 endVec = m_sunkens.transform.position + Vector3.down;
            // Each frame closes 4*deltaTime of the gap. Vector3 equality is approximate, so the
            // flag clears once the thorn is within a tiny distance.
            transform.position = Vector3.Lerp(transform.position, endVec, 4 * Time.deltaTime);
            if (transform.position == endVec)
            {
                unActivation = false;
            }
        }
    }

    public override void setActivation()
    {
        DOTween.Kill(transform);
        unActivation = true;
    }
    //暂停时，不恢复运动
    public override void setPlay()
    {
        // Resuming restarts the loop from the down leg and ends the sinking.
        unActivation = false;
        down();
    }
    //暂停时关闭运动
    public override void setPause()
    {
        setActivation();
    }
}
