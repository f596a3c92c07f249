/*
 * Connects the on-screen controls and keyboard to the hero (mybear). Initilization with the UI
 * controller sets button sprites, the three prop buttons and the pet skill button. Update turns
 * the joystick's x axis into moveX, lights the matching arrow, maps Space or J to jump and F to
 * attack, then writes moveX to the hero. UI events call the other methods for moves, jumps,
 * attacks, skills, the option icon and a left swipe that opens the target panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TouchController : MonoBehaviour
{
	internal GameingUIController m_gameingUIController;

	// 界面图片贴图  
	public Image btn_attack;
	public Image btn_jump;
	public Sprite[] petSkillSprite;
	public Sprite btn_atkUp;
	public Sprite btn_atkDown;
	public Sprite btn_jumpUp;
	public Sprite btn_jumpDown;
	public Sprite btn_atk;
	public Sprite btn_opt;
	public Image leftArrayLight;
	public Image rightArrayLight;
	public Image middleBtn;
	public GameObject[] protbtnList;
	private List<PropButton> propbtnList;
	public GameObject petSkillBtn;
	private PetButton petButton;

	public static TouchController Instance = null;

	public ETCJoystick m_joystick;
	public Image thumb;
	private float m_moveX = 0.0f;
	public Sprite btn_climbDown;
	MyBear mybear;

	float fingerDown;
	float fingerUp;
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Must be called before Update uses mybear. It also publishes Instance.
	/// </summary>
	internal void Initilization(GameingUIController gameingUIController){
		m_gameingUIController = gameingUIController;
		mybear = m_gameingUIController.m_gameingProcessMemory.m_gameingControllerMemory.PlayerControllerMemory;

        Instance = this;

        InitFunc();
	}

	/// <summary>
	/// This overload only logs. It sets neither Instance nor mybear.
	/// </summary>
	internal void Initilization(GameingController gameingController){
		Debug.Log("初始化 Touchcontroller"+gameingController);
	}

    public void InitFunc()
    {
        btn_attack.sprite = btn_atkUp;
        btn_jump.sprite = btn_jumpUp;
        propbtnList = new List<PropButton>();
        // Keeps protbtnList's order. skill and SelectSkill index this list directly, and skill
        // reads slots 0 to 2.
        for (int i = 0; i < protbtnList.Length; i++)
        {
            propbtnList.Add(protbtnList[i].GetComponent<PropButton>());
        }
        skill();
        InitPetSkillBtn();
        middleBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// Only the joystick's sign matters. moveX is always -1, 0 or 1. Runs each frame, so every key
    /// press and release is seen once; nothing is read while the game is paused.
    /// </summary>
    void Update()
    {
        if (Time.timeScale == 0f)
        {
            return;
        }
        if (m_joystick.axisX.axisValue > 0.0f)
        {
            m_moveX = 1.0f;
        }

        if (m_joystick.axisX.axisValue < 0.0f)
        {
            m_moveX = -1.0f;
        }

        if (Mathf.Abs(m_joystick.axisX.axisValue) <= 0.0f)
        {
            m_moveX = 0.0f;
        }

        // Only one arrow can be lit at a time, and neither is lit at rest.
        if (m_moveX > 0.0f)
        {
            rightArrayLight.gameObject.SetActive(true);
            leftArrayLight.gameObject.SetActive(false);
        }
        else if (m_moveX < 0.0f)
        {
            rightArrayLight.gameObject.SetActive(false);
            leftArrayLight.gameObject.SetActive(true);
        }
        else if (m_moveX == 0.0f)
        {
            rightArrayLight.gameObject.SetActive(false);
            leftArrayLight.gameObject.SetActive(false);
        }

        // Space and J both jump, so pressing both in one frame calls Jump twice.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            JumpEnd();
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            Jump();
        }
        if (Input.GetKeyUp(KeyCode.J))
        {
            JumpEnd();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            Attack();
        }
        if (Input.GetKeyUp(KeyCode.F))
        {
            AttackEnd();
        }
        // Written every frame, so the hero's moveX always follows the joystick.
        mybear.moveX = m_moveX;
    }


	// 左移动按下
	public void Left(GameObject btn)
	{
	}  

    // 左移动抬起
	public void LeftEnd(GameObject btn)
	{
		// Release only raises a flag on the player. The matching press handler does nothing.
		GameingController.Instance.PlayerControllerMemory.m_leftMoveBtnUp = true;
	}

	// 右移动按下 
	public void Right(GameObject btn)
	{
	}     

    // 右移动抬起 
	public void RightEnd(GameObject btn)
	{
		GameingController.Instance.PlayerControllerMemory.m_rightMoveBtnUp = true;
	}
	//手指按下
	public void JoyStickOnFigerDown(){
		middleBtn.gameObject.SetActive(true);
	}
	//手指抬起
	public void JoyStickOnFiggerUp(){
		middleBtn.gameObject.SetActive(false);
	}
	// 跳跃按钮按下   
	public void Jump()
	{
		// Jump swaps the sprite, while Attack shrinks the button instead.
		btn_jump.sprite = btn_jumpDown;
		mybear.JumpButtonDown();
	}  

    // 跳跃按钮抬起 
	public void JumpEnd()
	{
		btn_jump.sprite = btn_jumpUp;
		mybear.JumpButtonUp();
	} 

    // 攻击按钮按下
	public void Attack()
	{
		// Shrinks x and y to 0.8 while z stays at 1.
		btn_attack.gameObject.transform.localScale = new Vector3(0.8f,0.8f,1.0f);
		mybear.Attack ();
	}

    // 攻击按钮抬起 
	public void AttackEnd()
	{
		btn_attack.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		mybear.AttackEnd();
    } 

	private float ConverScreenY()
	{
		// Flips y to a top-left origin. For example, on a 1080-pixel screen, mouse y 1000 gives
		// 80.
		return -1 * (Input.mousePosition.y - Screen.height);
	}

	//选择技能
	public void SelectSkill(GameObject btn)
	{
		// The prop slot comes from the button name's last character, for example "prop2" gives 2.
		// A non-digit last character makes int.Parse throw.
		int type = int.Parse(btn.name.Substring(btn.name.Length-1,1));
		// With none in stock, the prop shop opens instead of using the prop.
		if (GameBean.player_propNum[type] <= 0) {
			CombatShop.Instance.OpenPropShiop(type);
			return;
		}
		propbtnList[type].StartShoutDown();
	}
	/// <summary>
	/// This overload skips the stock check.
	/// </summary>
	public void SelectSkill(int id){
		propbtnList[id].StartShoutDown();
	}
	private void skill()
	{
		int num = 3*GameBean.player_selectPlayerID;

		// num ends as 0, so slots 0 to 2 always get shop items 0, 1 and 2 whichever player is
		// selected.
		num = 0;
		for (int i = 0; i < 3; i++) {
			DataShopItem data = GameData.DATA_ShopItem [num + i];
			propbtnList[i].InitUI();
			propbtnList[i].shopItem = data;
			propbtnList[i].timer = 0;
			propbtnList[i].duartion = 0;
			// Shows the stock count for the same slot index.
			propbtnList[i].propNumText.text = GameBean.player_propNum[i].ToString();
		}
	}
	/// <summary>
	/// 初始化宠物技能
	/// </summary>
	private void InitPetSkillBtn(){
		// Picks the level entry of the selected pet from that pet's current level in player_petLv.
		DataPet dataPet= GameData.DATA_PetBase [GameBean.player_selectPetID].dataPetLv [GameBean.player_petLv[GameBean.player_selectPetID]];
		petButton = petSkillBtn.GetComponent<PetButton> ();
		petButton.m_petSkill = dataPet;
	}
	public void PetSkill(){
		petButton.StartShoutDown ();
	}
	public void SetOptionButtonState(bool isOpt)
	{

		// Climbing overrides isOpt, so the climb icon always wins.
		if(mybear.isClimb){
			btn_attack.sprite = btn_climbDown;
		}else{
			if (isOpt) {
				btn_attack.sprite = btn_opt;
			} else {
				btn_attack.sprite = btn_atk;
			}
		}
	}
	public void targetTipBtn(){
		m_gameingUIController.OpenTargetInfoPanel();
	}
	public void dragBegin(){
		fingerDown = Input.mousePosition.x;
	}
	public void dragEnd(){
		if(m_gameingUIController.isOpening)
			return;
		fingerUp = Input.mousePosition.x;
		// A finger ending left of where it began opens the panel. For example, 600 to 200 opens
		// it, even for a one-pixel move. The swipe is ignored while the panel is opening or
		// already open.
		if(fingerDown>fingerUp && !m_gameingUIController.isOpen){
			m_gameingUIController.OpenTargetInfoPanel();
		}
	}
	public void Test(){
	}
	
}
