/*
 * A lane mower that fires when a live zombie of its own lane collides with it. It freezes every
 * zombie in that lane at x 3 or less and plays a vanish effect. It then calls gezi.plantPlant for
 * all nine columns of the lane, sets noSharkAndAudio on each result and destroys itself.
 */
using UnityEngine;

public class xiaotuiche : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public int line;
    public ParticleSystem vanishEffect;
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Zombie")
        {
            Zombie z = collision.gameObject.GetComponent<Zombie>(); 
            Debug.Log(z.ZombieHp);
            Debug.Log(z.falseDie);
            // Zombies with no health left, with falseDie set or in another lane are ignored, and
            // the mower stays in place.
            if(z.ZombieHp > 0 && z.falseDie == false && z.line == line)
            {
                GameObject[] zombies = (GameObject.FindGameObjectsWithTag("Zombie"));
                for (int i = 0; i < zombies.Length; i++)
                {
                    Zombie other = zombies[i].GetComponent<Zombie>();
                    // Sets both walkSpeed and the animator speed to 0, so these zombies stop
                    // moving and stop animating.
                    if(other.line == line && zombies[i].transform.position.x <= 3)
                    {
                        Animator animator = zombies[i].GetComponent<Animator>();
                        other.walkSpeed = 0;
                        animator.speed = 0;
                    }
                }
                
                Vector3 spawnPosition = this.transform.position;
                ParticleSystem vanish = Instantiate(vanishEffect, spawnPosition, Quaternion.identity);
                vanish.Play();
                Destroy(vanish.gameObject, vanish.main.duration);
                for (int i = 0; i < 9; i++)
                {
                  GameObject g = gezi.plantPlant(i, line, 10, false);
                  Planting p = g.GetComponent<Planting>();
                  p.noSharkAndAudio = true;
                }
                Destroy(this.gameObject); // Destroys this mower
            }
        }
    }
}
