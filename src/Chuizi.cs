/*
 * A hammer that follows the mouse and strikes zombies during level 4 play. Each frame Update
 * destroys it once the main camera's First component reports a win; otherwise it eases the hammer
 * toward the cursor and, on a left click, swings and damages a zombie.
 */
using UnityEngine;

public class Chuizi : MonoBehaviour
{
    Quaternion startRotation;
    private Vector3 zombiePos;
    private Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.02f;
    private void Start()
    {
        startRotation = transform.rotation;

    }
    private void OnMouseDown()
    {
    }
    void dianji()
    {
        Vector3 mousePos = Input.mousePosition;
        // Placing the point past the near clip plane keeps ScreenToWorldPoint in front of the
        // camera; z is then flattened to 0.
        mousePos.z = Camera.main.nearClipPlane + 1;
        Vector3 worldpos = Camera.main.ScreenToWorldPoint(mousePos);
        worldpos.z = 0;
        worldpos.x += 0.15f;
        worldpos.y += 0.8f;

        transform.position = Vector3.SmoothDamp(transform.position, worldpos, ref velocity, smoothTime);
    }
    void gensui()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Animator animator = GetComponent<Animator>();
            transform.rotation = startRotation;
            animator.Play("chui", 0, 0);
            GetComponent<AudioSource>().Play();

            GameObject[] target = GameObject.FindGameObjectsWithTag("Zombie");
            for (int i = 0; i < target.Length; i++)
            {
                zombiePos = target[i].transform.position;
                Zombie zombie = target[i].GetComponent<Zombie>();
                // The hit box sits below the hammer: with the hammer at (0, 0), a zombie counts
                // when x lies between -0.85 and 0.8 and y between -2.9 and -0.5.
                if (zombiePos.x < transform.position.x + 0.8 && zombiePos.x > transform.position.x - 0.85 && zombiePos.y < transform.position.y - 0.5 && zombiePos.y > transform.position.y - 2.9)

                {


                    zombie.TakeDamage(510, 0); 
                    // Leaving at the first match means one click damages at most one zombie.
                    break;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        GameObject mainCamera = GameObject.Find("Main Camera");
        First first = mainCamera.GetComponent<First>();
        if (first.isWin)
        {
            Destroy(gameObject);
        }
        if (First.guanqiaxuhao == 4  && First.gameState == (int)gameState.playing)
        {
            dianji();
            gensui();
        }
    }
}
