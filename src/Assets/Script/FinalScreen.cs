/*
 * End screen. Each frame, this object moves right and mrsBooty moves left at 2 units per second
 * until this object's x reaches -1. After that, the kisses particle system starts if it is not
 * already playing. LoadMenu switches to the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalScreen : MonoBehaviour
{
    public GameObject mrsBooty;
    public ParticleSystem kisses;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float speed = 2f;
        if (mrsBooty != null)
        {
            if (transform.position.x < -1)
            {
                mrsBooty.transform.position = new Vector2(mrsBooty.transform.position.x - (speed * Time.deltaTime), mrsBooty.transform.position.y);
                transform.position = new Vector2(transform.position.x + (speed * Time.deltaTime), transform.position.y);
            }
            else
            {
                // The isPlaying check keeps Play from restarting the effect every frame once the
                // walk has ended.
                if (!kisses.isPlaying)
                {
                    kisses.Play();
                }
            }
        }
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("Menu"));
    }
}
