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
        Bold = 0x1,
        Italic = 0x2,
        Underline = 0x4,
        LowerCase = 0x8,
        UpperCase = 0x10,
        SmallCaps = 0x20,
        Strikethrough = 0x40,
        Superscript = 0x80,
        Subscript = 0x100,
        Highlight = 0x200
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
