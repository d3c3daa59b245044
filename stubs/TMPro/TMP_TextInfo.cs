// Stand-in for TextMeshPro's text information (TMPro): the characters of the generated text and the mesh's vertex colours.
using System;

namespace TMPro
{
    [Serializable]
    public class TMP_TextInfo
    {
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_MeshInfo[] meshInfo = new TMP_MeshInfo[1];
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public bool isVisible;
        public int materialReferenceIndex;
        public int vertexIndex;
    }

    public struct TMP_MeshInfo
    {
        public UnityEngine.Color32[] colors32;
    }
}
