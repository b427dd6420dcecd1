/*
 * Holds integer sound identifiers in nested static classes, one for background music and one for
 * sound effects.
 */
using UnityEngine;

public static class GAudioDefine
{
    /// <summary>
    /// BGM
    /// </summary>
    public static class BGM
    {
        /// <summary>
        /// Stays zero because the empty static constructor below assigns nothing.
        /// </summary>
        public static int bgm;

        static BGM()
        {
        }
    }
    
    /// <summary>
    /// 게임 내 사운드들
    /// </summary>
    public static class SFX
    {
        /// <summary>
        /// The sound effect identifiers run from 0 to 3.
        /// </summary>
        public static int Crash = 0;
        public static int gem = 1;
        public static int turn = 2;
        public static int UIConfirm = 3;

    }
    
}
