/*
 * Image-list indices for tree icons. Kinds from ImgBasDev onward are four apart, leaving room for
 * the changed and read-only offsets; basic devices use 6 to 9.
 */
namespace EvbeTra
{
    public class ZWDefines
    {
        public static int ImgRootBas      { get { return 0; } }
        public static int ImgRootCmd      { get { return 2; } }
        public static int ImgRootGen      { get { return 4; } }
        public static int ImgBasDev       { get { return 6; } }
        public static int ImgGenDev       { get { return 22; } }
        public static int ImgSpecDev      { get { return 26; } }
        public static int ImgCmdClass     { get { return 10; } }
        public static int ImgCmd          { get { return 14; } }
        public static int ImgCmdData      { get { return 18; } }
        public static int ImgCmdGroupData { get { return 30; } }

        /// <summary>
        /// Offsets are added to a base index, and both together add 3.
        /// </summary>
        public static int ImgChanged      { get { return 1; } }
        public static int ImgRO           { get { return 2; } }
    }
}
