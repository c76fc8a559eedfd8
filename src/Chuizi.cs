using UnityEngine;

public class Chuizi : MonoBehaviour
{
    Quaternion vc1;
    private Vector3 vc2;
    private Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.02f;
    private void Start()
    {
        vc1 = transform.rotation;

    }
    private void OnMouseDown()
    {
        int guanqiaxuhao = First.guanqiaxuhao;
    }
    void dianji()
    {
        Vector3 vc1;
        vc1 = Input.mousePosition;
        vc1.z = Camera.main.nearClipPlane + 1;
        Vector3 worldpos = Camera.main.ScreenToWorldPoint(vc1);
        worldpos.z = 0;
        // Offsets place the hammer sprite so its head sits beside the cursor rather than centred
        // on it.
        worldpos.x += 0.15f;
        worldpos.y += 0.8f;

        transform.position = Vector3.SmoothDamp(transform.position, worldpos, ref velocity, smoothTime);
    }
    void gensui()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Animator animator = GetComponent<Animator>();
            transform.rotation = vc1;
            animator.Play("chui", 0, 0);
            GetComponent<AudioSource>().Play();

            GameObject[] target = GameObject.FindGameObjectsWithTag("Zombie");
            for (int i = 0; i < target.Length; i++)
            {
                vc2 = target[i].transform.position;
                Zombie zombie = target[i].GetComponent<Zombie>();
                // Hit box is offset from the hammer: x within about -0.85 to +0.8, y from 2.9 to
                // 0.5 below it, matching the head's reach after the offset in dianji.
                if (vc2.x < transform.position.x + 0.8 && vc2.x > transform.position.x - 0.85 && vc2.y < transform.position.y - 0.5 && vc2.y > transform.position.y - 2.9)

                {


                    zombie.TakeDamage(510, 0); 
                    // Only the first zombie found in range takes the 510 damage per click.
                    break;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        GameObject mainCamera = GameObject.Find("Main Camera");
        bool vc9 = false;
        First be = mainCamera.GetComponent<First>();
        vc9 = be.isWin;
        if (vc9)
        {
            Destroy(gameObject);
        }
        // The hammer only follows and strikes in level 4 while the game is playing.
        if (First.guanqiaxuhao == 4  && First.gameState == (int)gameState.playing)
        {
            dianji();
            gensui();
        }
    }
}
