/*
 * Pops up a tip while the hero is inside the trigger. On entry it shows tpis and scales a child
 * panel from 0 to 1 with overshoot over 0.3 s. On exit it shrinks the panel back and hides tpis
 * when the shrink completes.
 */
using UnityEngine;
using DG.Tweening;


public class Tips : MonoBehaviour
{
	public GameObject tpis;

	private Transform plane ;
	public void Awake(){
		tpis.SetActive(false);
		// Needs at least three children, with at least one child under the third.
		plane = transform.GetChild(2).GetChild(0);
		plane.localScale = Vector3.zero;
	}
	public void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player")){
			tpis.SetActive(true);
			// A shrink still running would hide the tip when it ends.
			DOTween.Kill(plane);
			plane.DOScale(Vector3.one,0.3f).SetEase(Ease.OutBack);
		}
	}

	public void OnTriggerExit(Collider other){
		if(other.CompareTag("Player")){
			plane.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(exit);
		}

	}

	void exit(){
		tpis.SetActive(false);
	}
}
