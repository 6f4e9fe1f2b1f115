/*
 * Static fields that outlive scene loads and carry settings and battle state between the menu and
 * battle scenes; sound and music both default to on.
 */
using UnityEngine;

namespace GlobalScripts
{
	public static class GlobalInfo
	{
        public static bool cameraFlag;
        public static bool cameraTrans;
        public static bool isStartlauch;
		public static int levelnumber;
		public static bool isPause;
		public static bool istankshell;
		public static bool isMultishell;
		public static bool isstart;
        public static bool isLeftArrow;
        public static bool isRightArrow;
        public static bool isSound = true;
		public static bool isMusic = true;
		public static bool isReadbolt = true;
		public static string VersionName = string.Empty;

    }
}
