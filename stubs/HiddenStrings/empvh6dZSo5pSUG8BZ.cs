// Stand-in for the obfuscator's hidden-strings runtime (plain): decodes nothing, the same placeholder for every id.
namespace eYO1TM7iGlKLL86lCw
{
    public static class empvh6dZSo5pSUG8BZ
    {
        public static string eF0YZf0gO(int iId)
        {
            return "_";
        }
    }
}
