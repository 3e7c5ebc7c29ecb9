using System;
using QuanoVex;

namespace privedex
{
    public static class NKMDeviceExtesions
    {
        /// <summary>
        /// Получить массив данных текущего момента времени по шлюзу.
        /// </summary>
        /// <param name="date">Текущее время на шлюзе.</param>
        /// <returns>Текущие время и дата.</returns>
        public static CByte GetDeviceDateNow(this DateTime date)
        {
            // Converts to 32-bit Unix seconds in little-endian byte order; any time zone offset in
            // date carries straight through.
            double timestamp = (date - new DateTime(1970, 1, 1)).TotalSeconds;
            // The format's argument order puts the low byte first. For example, 0x5F000000 is
            // written as 00 00 00 5F.
            return "{3:X2}{2:X2}{1:X2}{0:X2}".FormatArgs(
                (byte)((int)timestamp >> 24),
                (byte)((int)timestamp >> 16),
                (byte)((int)timestamp >> 8),
                (byte)((int)timestamp));
        }
    }
}
