// Stand-in for the audio library's core types (FMOD): result codes and 3D attributes.
namespace FMOD
{
    public enum RESULT
    {
        OK
    }

    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }

    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
        public VECTOR forward;
        public VECTOR up;
    }
}
