using System;

namespace TcCommunicationMonitorVSIX
{
    /// <summary>
    /// Defines the TcDALIHelper class. This class cannot be inherited.
    /// </summary>
    public static class TcDALIHelper
    {

        // ******************************************************************************
		/// <summary>
		/// ToLightLevelPercent method is convert light level from DALI value to percent value.
		/// </summary>
        /// <param name="level">
        /// The DALI light level to convert.
		/// </param>
		/// <returns>
        /// Returns light level as percent string.
   		/// </returns>
        public static string ToLightLevelPercent(byte level)
        {
            String str = string.Empty;

            // 1-254 map on a log scale: percent = 10^((v-1)/(253/3) - 1). So 1 gives 0.1 %, and
            // 254 gives 100 %. The 84.33 divisor is 253/3, which spans three decades.
            if ((level >= 0x01) && (level <= 0xFE))
            {
                double percent = Math.Pow(10, ((level - 1) / 84.33333333333333) - 1);

                // Note on number of effective digit in display
                if (level < 100)
                    str = string.Format("{0:0.0##} %", percent);
                else if (level < 200)
                    str = string.Format("{0:0.0#} %", percent);
                else
                    str = string.Format("{0:0.0} %", percent);
            }
            else if (level == 0x00)
            {
                str = string.Format("{0:0.0} %", 0);
            }
            else if (level == 0xFF)
            {
                // 0xFF is not a level; it is shown as MASK.
                str = "MASK";
            }

            return str;
        }
    }
}
