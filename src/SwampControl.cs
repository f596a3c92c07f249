/*
 * Swamp that, while the player is inside its trigger, sets the player's gravity to 0 and pulls the
 * player down at speed units per second, unless isSupperProp is set. Leaving restores the gravity
 * value captured once in Awake.
 */
using UnityEngine;

public class SwampControl : MonoBehaviour {

    private MyBear player;
    private bool isIn;
    private float tempGravity;
    public float speed = 2.0f;

    private void Awake()
    {
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
        tempGravity = player.gravity;
    }

    public void Update()
    {
        if (player.isSupperProp)
        {
            return;
        }
        if (isIn)
        {
            player.transform.Translate(Vector3.down * Time.deltaTime * speed);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player.gravity = tempGravity;
            isIn = false;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player.gravity = 0;
            isIn = true;
        }
    }
}
