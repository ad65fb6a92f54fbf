// Stand-in for the TextMesh Pro plug-in (the plug-in is not available here): text with <link> parsing; the visible text lies on one line, one unit a character from x = 0.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [SerializeField] protected string m_text = "";
        public string text { get => m_text; set => m_text = value ?? ""; }

        static readonly Regex Tag = new Regex("<([^<>]*)>");

        /// The links of the current text, placed in its visible text (tags stripped).
        public TMP_TextInfo textInfo
        {
            get
            {
                var links = new List<TMP_LinkInfo>();
                int visible = 0, last = 0, open = -1;
                foreach (Match m in Tag.Matches(m_text))
                {
                    visible += m.Index - last;
                    last = m.Index + m.Length;
                    string tag = m.Groups[1].Value.Trim();
                    if (tag.StartsWith("link=", StringComparison.OrdinalIgnoreCase))
                    {
                        open = links.Count;
                        links.Add(new TMP_LinkInfo { linkId = tag.Substring(5).Trim('"', '\''), linkTextfirstCharacterIndex = visible });
                    }
                    else if (tag.ToLowerInvariant() == "/link" && open >= 0)
                    {
                        var l = links[open];
                        l.linkTextLength = visible - l.linkTextfirstCharacterIndex;
                        links[open] = l;
                        open = -1;
                    }
                }
                return new TMP_TextInfo { linkInfo = links.ToArray() };
            }
        }
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public struct TMP_LinkInfo
    {
        internal string linkId;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        public string GetLinkID() => linkId;
    }

    public static class TMP_TextUtilities
    {
        /// Index of the link under position.x (one unit a visible character from x = 0), else -1.
        public static int FindIntersectingLink(TextMeshProUGUI text, Vector3 position, Camera camera)
        {
            if (position.x < 0) return -1;
            int c = (int)Math.Floor(position.x);
            TMP_LinkInfo[] links = text.textInfo.linkInfo;
            for (int i = 0; i < links.Length; i++)
                if (c >= links[i].linkTextfirstCharacterIndex && c < links[i].linkTextfirstCharacterIndex + links[i].linkTextLength) return i;
            return -1;
        }
    }
}
