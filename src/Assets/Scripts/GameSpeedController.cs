using UnityEngine;

public class GameSpeedController : MonoBehaviour
{
    [Range(0.25f,10)]
    public float speed = 1;
    private void Start()
    {
        // This overrides the inspector value at startup.
        speed = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // Applied every frame, so changes made while running take effect at once.
        Time.timeScale = speed;
    
    }
}
