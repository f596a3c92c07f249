/*
 * Floating text that shows m_showString, fades out while drifting upward, and returns itself to
 * the spawn pool after five seconds. Update idles while m_textMesh is null, so nothing moves until
 * IniFunc runs.
 */
using UnityEngine;

public class ShowText3D : MonoBehaviour
{
	public string m_showString = string.Empty;
	
	private float m_showTime;
	
	private TextMesh m_textMesh;

	private Color m_textMeshColor;

	private float timer;
	
	public void Initlization()
	{
		m_showTime = 5.0f;
		IniFunc();
	}
	
	/// <summary>
	/// If called without Initlization, m_showTime keeps its last value. After uninstall that value
	/// is 0, so the text despawns at once.
	/// </summary>
	public void IniFunc()
	{
		m_textMesh = GetComponent<TextMesh>();
		m_textMesh.text = m_showString;
		timer = 1.0f;
		Invoke("uninstall",m_showTime);
	}

	void Update()
	{
		if (m_textMesh != null) 
		{
			// Alpha starts at 1 and drops at half rate, so it reaches 0 after two seconds.
			timer-=Time.deltaTime*0.5f;
			
			m_textMeshColor = new Color(1.0f, 1.0f, 1.0f, timer);
			m_textMesh.renderer.material.color = m_textMeshColor;
			
			// Lerping 5*deltaTime of the way to a point 0.1 higher moves about 0.5 units per
			// second.
			transform.position = Vector3.Lerp(transform.position, transform.position + new Vector3(0f,0.1f,0f),  5.0f*Time.deltaTime);
			
		}
	}

	void uninstall()
	{
		m_showString = string.Empty;
		m_showTime = 0.0f;
		// Clearing the mesh stops Update from fading or moving the pooled object.
		m_textMesh = null;
		BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(this.gameObject);
		
	}
}
