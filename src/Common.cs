namespace OfficeOpt
{
    using System;

    /// <summary>
    /// 公共方法
    /// </summary>
    public static class Common
    {
        private static readonly object Sync = new object();
        private static long lastTicks;

        /// <summary>
        /// Time stamp in DateTime ticks. Part files are named by it alone, so each call returns a
        /// larger value than the call before.
        /// </summary>
        public static string GetTimeStamp()
        {
            lock (Sync)
            {
                lastTicks = Math.Max(DateTime.Now.Ticks, lastTicks + 1);
                return lastTicks.ToString();
            }
        }
    }
}
