/*
 * Launches balls on a timer. Awake loads the ball damage and starts a waitTime delay. After that,
 * Update adds up time and, whenever it passes createTimeMax, spawns a ball at createPonit under
 * ItemSceneController, gives it the damage and lifetime, and starts its self-destruction. setPause
 * stops the timer without resetting it.
 */
using UnityEngine;
using DG.Tweening;

public class DoorballControl : OrganBase
{
	public GameObject ball;
	public Transform createPonit;
	private float createTime;
	public int att=10;
	public float destoryTime=10;
	private bool isStart=true;
	public float createTimeMax=3;
	public float waitTime=0;
	private bool isPause=false;
	public void Start()
	{
		ItemSceneController.Instance.OrganList.Add(this);
	}
	
	public void Awake ()
	{
		tag = "SnowBall";
		gameObject.layer = TagLayerManager.Layer_Snow;
        DataOrgan dataItem = GameData.getOrganData("ball_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        att = (int)(dataItem.att * GameData.DATA_Gamebase.hpBase);

        Sequence mSequence = DOTween.Sequence();
        mSequence.SetDelay(waitTime).OnComplete(startAct);
        mSequence.Play();
        
	}
	private void startAct()
	{
		isStart=false;
	}
	void Update () 
	{
		if(isStart){return;}
		if(isPause){return;}
		createTime+=Time.deltaTime;
		
		// The check is strictly greater and the timer then resets to 0, so with createTimeMax 3 a
		// ball appears on the first frame after 3 seconds.
		if(createTime>createTimeMax){
			createTime=0;
			GameObject newBall= Instantiate(ball) as GameObject;
			newBall.transform.position=createPonit.position;
			BallContorl mBallContorl= newBall.GetComponent<BallContorl>();
			newBall.transform.SetParent(ItemSceneController.Instance.transform);
			mBallContorl.m_attack = att;
			mBallContorl.destoryTime=destoryTime;
			mBallContorl.setDestroy();
		}
	}

	public override void setPlay()
	{
		isPause=false;
	}
	
	public override void setPause()
	{
		isPause=true;
	}
}
