/*
 * Plays a star reveal once. RechedAnim shows the hidden renderer and plays action_1 without
 * looping, and Update switches to looping action_2 one second later.
 */
using UnityEngine;

public class TianzhanStarShowItem : MonoBehaviour
{
	bool isReched;
	bool alreadyRun;
	float timer;
	float duartion;
	SkeletonAnimation sklAnim;
	MeshRenderer meshRendr;

	/// <summary>
	/// The renderer stays hidden until RechedAnim runs. GameingUIController runs it again at each
	/// level start.
	/// </summary>
	public void Start() {
		sklAnim = GetComponent<SkeletonAnimation>();
		meshRendr = GetComponent<MeshRenderer>();
		timer = 0;
		duartion = 0;
		alreadyRun = false;
		isReched = false;
		if (meshRendr != null) {
			meshRendr.enabled = false;
		}
	}

	void Update() {
		if (isReched) {
			timer += Time.deltaTime;
			if (timer >= duartion) {
				timer = 0;
				isReched = false;
				RechedFull();
			}
		}
	}

	public void RechedAnim() {
		// alreadyRun is cleared only in Start, so further calls do nothing until Start runs again.
		if (alreadyRun) {
			return;
		}
		alreadyRun = true;

		if (meshRendr != null) { 
			meshRendr.enabled = true;
		}

		// Any exception from setting the name is swallowed, so loop and Reset still run.
		try {
			sklAnim.AnimationName = "action_1";
		} catch (System.Exception) {
		}
		sklAnim.loop = false;
		sklAnim.Reset();
		duartion = sklAnim.skeletonDataAsset.duration.Length;
		// Replaces the value read above, so action_2 always starts one second after the reveal.
		duartion = 1.0f;
		isReched = true;
	}

	void RechedFull() {
		sklAnim.AnimationName = "action_2";
		sklAnim.loop = true;
		sklAnim.Reset();
	}
}
