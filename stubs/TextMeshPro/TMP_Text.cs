// Stand-in for TextMeshPro (namespace TMPro: TMP_Text, TextMeshProUGUI, FontStyles). Not the real library: a plain
// stand-in that keeps the text and its style and draws nothing.
using System;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0x0,
        Bold = 0x1
    }

    public abstract class TMP_Text : Graphic
    {
        public string text;
        public FontStyles fontStyle;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
