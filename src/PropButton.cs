using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-level item button: uses one item of its kind, then cools down for m_coolDownTime.
/// timer counts up to duartion (game time) while cooling down; a timed item lasts as long.
/// </summary>
public class PropButton : MonoBehaviour
{
    public DataShopItem shopItem;
    public Text propNumText;
    // Bright when it can be used now, dark while cooling down or with none left.
    public Image m_image;
    public Color m_lightColor = Color.white;
    public Color m_darkColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public float m_coolDownTime = 5f;
    public float timer;
    public float duartion;

    void Awake()
    {
        if (m_image == null) m_image = GetComponent<Image>();
    }

    public void InitUI()
    {
        timer = 0;
        duartion = 0;
        m_image.color = m_lightColor;
    }

    public void StartShoutDown()
    {
        if (timer < duartion || GameBean.player_propNum[shopItem.id] <= 0) return;
        GameBean.player_propNum[shopItem.id]--;
        propNumText.text = GameBean.player_propNum[shopItem.id].ToString();
        timer = 0;
        duartion = m_coolDownTime;
        SetHightLightState();
        SetPropEffect(true);
    }

    void Update()
    {
        if (timer < duartion)
        {
            timer += Time.deltaTime;
            if (timer < duartion) return;
            SetHightLightState();
            SetPropEffect(false);
        }
    }

    // 0 无敌: the super prop; 1 加血: a heart back; 2 护盾: enemies can't hurt the hero.
    private void SetPropEffect(bool isOn)
    {
        MyBear bear = GameingController.Instance.PlayerControllerMemory;
        switch (shopItem.id)
        {
            case 0: bear.isSupperProp = isOn; break;
            case 1: if (isOn) GameingController.Instance.AddBlood(); break;
            case 2: bear.isSupperProp2 = isOn; break;
        }
    }

    public void SetHightLightState()
    {
        bool canUse = timer >= duartion && GameBean.player_propNum[shopItem.id] > 0;
        m_image.color = canUse ? m_lightColor : m_darkColor;
    }
}
