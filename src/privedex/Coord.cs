using System;

namespace privedex
{
    /// <summary>
    /// A navigation fix: B, L in degrees, H in metres, and x, y, z, its plane rectangular
    /// coordinates in metres (Gauss-Krüger, Krasovsky ellipsoid).
    /// </summary>
    public class Coord
    {
        public double B { get; set; }
        public double L { get; set; }
        public double H { get; set; }
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        /// <summary>
        /// Projects B, L to x (north) and y (east, with the zone number in front of its 500 km
        /// false easting); the six-degree zone follows from L. z is H.
        /// </summary>
        public void Transform()
        {
            int n = (int)Math.Floor((6 + L) / 6);
            double l = (L - (3 + 6 * (n - 1))) / 57.29577951;
            double b = B * Math.PI / 180;
            double s2 = Math.Pow(Math.Sin(b), 2), s4 = s2 * s2, s6 = s4 * s2, l2 = l * l;
            x = 6367558.4968 * b - Math.Sin(2 * b) * (16002.8900 + 66.9607 * s2 + 0.3515 * s4
                - l2 * (1594561.25 + 5336.535 * s2 + 26.790 * s4 + 0.149 * s6
                + l2 * (672483.4 - 811219.9 * s2 + 5420.0 * s4 - 10.6 * s6
                + l2 * (278194 - 830174 * s2 + 572434 * s4 - 16010 * s6
                + l2 * (109500 - 574700 * s2 + 863700 * s4 - 398600 * s6)))));
            y = (5 + 10 * n) * 100000.0 + l * Math.Cos(b) * (6378245 + 21346.1415 * s2 + 107.1590 * s4 + 0.5977 * s6
                + l2 * (1070204.16 - 2136826.66 * s2 + 17.98 * s4 - 11.99 * s6
                + l2 * (270806 - 1523417 * s2 + 1327645 * s4 - 21701 * s6
                + l2 * (79690 - 866190 * s2 + 1730360 * s4 - 945460 * s6))));
            z = H;
        }
    }
}
