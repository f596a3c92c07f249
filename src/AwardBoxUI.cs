/*
 * Claims a level's award box. A click marks the box as taken for the current chapter and level,
 * shows a fixed reward, then hides the panel.
 */
using UnityEngine;

public class AwardBoxUI : MonoBehaviour {
	private int[] rwardT =new int[]{0,1};
	private int[] rwardN =new int[]{100,10};
	public void click(){
		getAwrad();
		closeView();
	}

	public void closeView(){
		this.gameObject.SetActive(false);
		if(MarketingController.Instance.isOn[27]==1){
			Shop.Instance.openXinshou(-1);
		}
	}

	public void getAwrad(){
		// Each chapter gets 12 slots. For example, chapter 2, level 5 gives slot 2*12+5 = 29.
		GameBean.awardBoxState[GameBean.zhangIndex * 12 + GameBean.guanIndex]=1;
		GameDataController.s_gameDataController.showReward(rwardT,rwardN,true);

	}
}
