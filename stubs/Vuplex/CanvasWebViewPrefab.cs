// Stand-in for Vuplex 3D WebView (namespace Vuplex.WebView: CanvasWebViewPrefab, IWebView). Not the real library:
// a plain stand-in whose web view keeps and logs the address it was given and shows nothing.
using System.Threading.Tasks;
using UnityEngine;

namespace Vuplex.WebView
{
    public interface IWebView
    {
        string Url { get; }

        void LoadUrl(string url);
    }

    class StandInWebView : IWebView
    {
        public string Url { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
            Debug.Log("[3D WebView] LoadUrl: " + url);
        }
    }

    // WebView is null until the prefab initializes, at its Start; WaitUntilInitialized completes then.
    public class CanvasWebViewPrefab : MonoBehaviour
    {
        TaskCompletionSource<bool> initialized;

        public IWebView WebView { get; private set; }

        void Start()
        {
            WebView = new StandInWebView();
            Initialized().TrySetResult(true);
        }

        public Task WaitUntilInitialized()
        {
            return Initialized().Task;
        }

        TaskCompletionSource<bool> Initialized()
        {
            return initialized ??= new TaskCompletionSource<bool>();
        }
    }
}
