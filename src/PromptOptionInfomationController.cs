using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prompt (toast): shows a short text on its panel for m_showTime seconds.
/// m_promptText keeps the last text.
/// </summary>
public class PromptOptionInfomationController : MonoBehaviour
{
    public static PromptOptionInfomationController Instance;
    public GameObject m_promptPanel;
    public Text m_promptText;
    public float m_showTime = 2f;

    void Awake()
    {
        Instance = this;
        // Made here when the scene gives none (e.g. the controller was added by BearMainController).
        if (m_promptText == null)
        {
            GameObject textObj = new GameObject("PromptText");
            textObj.transform.SetParent(transform);
            m_promptText = textObj.AddComponent<Text>();
        }
        if (m_promptPanel == null)
        {
            m_promptPanel = m_promptText.gameObject;
        }
    }

    public void ShowPromptText(string text)
    {
        m_promptText.text = text;
        m_promptPanel.SetActive(true);
        CancelInvoke("HidePrompt");
        Invoke("HidePrompt", m_showTime);
    }

    private void HidePrompt()
    {
        m_promptPanel.SetActive(false);
    }
}
