// Stand-in for UILineRenderer of Unity UI Extensions (namespace UnityEngine.UI.Extensions). Not the real library:
// a plain stand-in that keeps the line's points and draws nothing.
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : Graphic
    {
        public Vector2[] Points;
    }
}
