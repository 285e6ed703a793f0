using Mirror;
using UnityEngine;

public class ConnectingBarController : MonoBehaviour
{
    public NewNetworkManager network;
    public Timer timer;

    // Start is called before the first frame update
    void Start()
    {
        network = GameObject.Find("New NetworkManager").GetComponent<NewNetworkManager>();
    }

    // Update is called once per frame
    void Update()
    {
        GameObject gameState = GameObject.Find("GameStateInterface(Clone)");
        if(gameState != null){
            gameObject.SetActive(false);
        }
    }
}
