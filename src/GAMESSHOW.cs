/*
 * Global debug key handler. F5 restarts the game and F6 shows or hides the cheats object. _this
 * holds the most recently awakened instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GAMESSHOW : MonoBehaviour
{
    


    public static GAMESSHOW _this;
    

    [SerializeField] GameObject Cheats;




    // Use this for initialization
        private void Awake()
        {
            _this = this;
        }

       


    public void Restart()
    {
        // Ignore-layer settings are global physics state. They are restored before the reload so
        // they do not carry over into scene 0.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Ground"), false);
        Physics2D.IgnoreLayerCollision(
            LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Default"), false);

        SceneManager.LoadScene(0);
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetKeyDown(KeyCode.F5))
        {
            Restart();
        }

        if (Input.GetKeyDown(KeyCode.F6))
        {
            // The toggle reads activeInHierarchy, so if a parent is inactive, SetActive(true)
            // still leaves the object hidden.
            if (Cheats.activeInHierarchy)
            {
                Cheats.SetActive(false);
            } else if(!Cheats.activeInHierarchy)
            {
                Cheats.SetActive(true);
            }
        }






    }





}
