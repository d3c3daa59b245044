// Stand-in for the text components of TextMeshPro (TMPro): TMP_Text, TextMeshProUGUI and TextMeshPro keep their text,
// colour and style, and build textInfo from the text: one character entry per character, four vertex colours per
// visible one, as the mesh would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        UpperCase = 16
    }

    [Flags]
    public enum TMP_VertexDataUpdateFlags
    {
        Colors32 = 16
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] FontStyles m_fontStyle = FontStyles.Normal;

        TMP_TextInfo info;
        bool infoDirty = true;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                value = value ?? "";
                if (m_text == value)
                    return;
                m_text = value;
                infoDirty = true;
            }
        }

        // A new colour is written to every vertex, as the regenerated mesh would hold it.
        public override Color color
        {
            get { return base.color; }
            set
            {
                base.color = value;
                if (info != null && !infoDirty)
                    FillVertexColors();
            }
        }

        // The alpha of color.
        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        public FontStyles fontStyle
        {
            get { return m_fontStyle; }
            set
            {
                if (m_fontStyle == value)
                    return;
                m_fontStyle = value;
                infoDirty = true;
            }
        }

        // Built from the current text when it changed since the last build; the arrays are kept while the text stays.
        public TMP_TextInfo textInfo
        {
            get
            {
                if (info == null || infoDirty)
                    GenerateTextInfo();
                return info;
            }
        }

        // Sends the edited vertex data to the mesh. The textInfo arrays are the mesh here, so only a missing build is made.
        public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
        {
            if (info == null)
                GenerateTextInfo();
        }

        // Enabling the component again regenerates the mesh: the vertex colours go back to the component colour.
        protected override void OnEnable()
        {
            base.OnEnable();
            if (info != null && !infoDirty)
                FillVertexColors();
        }

        void GenerateTextInfo()
        {
            if (info == null)
                info = new TMP_TextInfo();
            string source = m_text ?? "";
            string shown = StripTags(source);
            if ((m_fontStyle & FontStyles.UpperCase) != 0)
                shown = shown.ToUpperInvariant();

            // The character array is at least as long as the source string, so that indexing it by source position
            // stays in range when tags make the shown text shorter; entries past the shown text are empty.
            TMP_CharacterInfo[] characters = new TMP_CharacterInfo[Math.Max(shown.Length, source.Length)];
            int visible = 0;
            for (int i = 0; i < shown.Length; i++)
            {
                char c = shown[i];
                bool isVisible = !char.IsWhiteSpace(c) && !char.IsControl(c);
                characters[i] = new TMP_CharacterInfo
                {
                    character = c,
                    isVisible = isVisible,
                    materialReferenceIndex = 0,
                    vertexIndex = visible * 4
                };
                if (isVisible)
                    visible++;
            }
            info.characterInfo = characters;

            Color32[] colors = info.meshInfo[0].colors32;
            if (colors == null || colors.Length != visible * 4)
                info.meshInfo[0].colors32 = new Color32[visible * 4];
            infoDirty = false;
            FillVertexColors();
        }

        void FillVertexColors()
        {
            Color32 vertexColor = color;
            Color32[] colors = info.meshInfo[0].colors32;
            for (int i = 0; i < colors.Length; i++)
                colors[i] = vertexColor;
        }

        // Rich-text tags such as <b>, </color> or <color=#FF0000> take no place in the shown text.
        static string StripTags(string source)
        {
            if (source.IndexOf('<') < 0)
                return source;
            System.Text.StringBuilder shown = new System.Text.StringBuilder(source.Length);
            int i = 0;
            while (i < source.Length)
            {
                if (source[i] == '<')
                {
                    int close = source.IndexOf('>', i + 1);
                    if (close > i + 1 && IsTag(source.Substring(i + 1, close - i - 1)))
                    {
                        i = close + 1;
                        continue;
                    }
                }
                shown.Append(source[i]);
                i++;
            }
            return shown.ToString();
        }

        static bool IsTag(string content)
        {
            if (content.IndexOf('<') >= 0)
                return false;
            string name = content.StartsWith("/") ? content.Substring(1) : content;
            return name.Length == 0 ? content == "/" : char.IsLetter(name[0]) || name[0] == '#';
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
