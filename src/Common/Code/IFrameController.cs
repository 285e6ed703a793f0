/*
 * Drives one web view canvas through a single shared instance. Start registers the instance and
 * applies closed settings, so any existing canvas is destroyed. When settings are open,
 * SetIFrameSettings either builds a canvas asynchronously and then loads the URL, or loads the URL
 * into the canvas that already exists. The loading flag makes open requests that arrive mid-build
 * do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Vuplex.WebView;

public class IFrameController : MonoBehaviour
{
    public static IFrameController instance;

    CanvasWebViewPrefab viewPrefab;
    public CanvasWebViewPrefab viewResource;
    /// <summary>
    /// MaybeSetIFrameSettings forwards settings only while this is true.
    /// </summary>
    bool ready;
    bool loading;
    void Awake(){
        

        
    }
    void Start()
    {
        instance = this;
        SetIFrameSettings(new IFrameSettings("portal.example", false));
    }

    
    // Update is called once per frame
    void Update()
    {
        
    }

    

    public void MaybeSetIFrameSettings(IFrameSettings s){
        

        // Settings passed here while ready is false are dropped, not queued.
        if (ready){
            SetIFrameSettings(s);
            
        }
    }

    public void SetIFrameSettings(IFrameSettings s)
    {
        Debug.Log(s);

        if (!s.open)
        {
            CloseCanvas(s);
            return;
        }
        else if (!loading)
        {
            Debug.Log("Opening");
            if (viewPrefab == null){
                Debug.Log("2");
                MakeNewCanvas(s);
            }
            else 
            {
                print("Made canvas; making iframe");
                LoadUrl(s.url);
            }

            return;
            
        }
        

        
    }

    

    public void LoadUrl(string url){
        // The prefab's WebView must be initialized first, which MakeNewCanvas awaits.
        viewPrefab.WebView.LoadUrl(url);
    }
    public void CloseCanvas(IFrameSettings s){
        if (viewPrefab != null){
            Destroy(viewPrefab.gameObject);
        }
    }

    public async void MakeNewCanvas(IFrameSettings s){
        // Set before the await so overlapping open calls are rejected until the URL is loaded.
        loading = true;
        CloseCanvas(s);
        // Parents to the static instance, so Start must have run before any open request.
        viewPrefab = Instantiate(viewResource, instance.transform);
        await viewPrefab.WaitUntilInitialized();
        LoadUrl(s.url);
        loading = false;
    }
}

[Serializable]
public class IFrameSettings
{
    public bool open;
    public string url;
    public IFrameSettings(){
        url = "portal.example";
        open = false;
    }

    public IFrameSettings(string s, bool open){
        this.url = s;
        this.open = open;
    }

}
