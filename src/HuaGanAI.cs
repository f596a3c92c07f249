using UnityEngine;

/// <summary>  
/// 画杆电梯  
/// </summary>  
public class HuaGanAI : MonoBehaviour
{
    public GameObject moveCube;
    public GameObject endCueb;
    bool isMove = false;
    GameObject player = null;
    float moveSpeed = 2;
    public float addSpeed = 0.3f;
    Vector3 endPos = Vector3.zero;
    void Start()
    {
        player = null;
        isMove = false;
        moveSpeed = 10f;
        endPos = endCueb.transform.position;
    }
    void Update()
    {
        if (isMove == true)
        {
            moveSpeed += addSpeed;
            // The cube closes a growing fraction of what is left each frame, from where the player
            // entered; as moveSpeed grows the fraction reaches 1 and the cube sits on endPos.
            moveCube.transform.position = Vector3.Lerp(moveCube.transform.position, endPos, Time.deltaTime * moveSpeed * addSpeed);
            // Within 0.5 units of the end the player is handed back to the shared parent, and
            // moveSpeed is reset to 10 so the next ride starts slow again.
            if (Vector3.Distance(moveCube.transform.position, endCueb.transform.position) < 0.5f)
            {
                player.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
                player = null;
                moveSpeed = 10f;
                isMove = false;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player = other.gameObject;
            // The cube is snapped onto the player before parenting, so the player keeps its world
            // position and rides from where it entered.
            moveCube.transform.position = other.transform.position;
            other.transform.parent = moveCube.transform;
            isMove = true;
        }
    }
}
