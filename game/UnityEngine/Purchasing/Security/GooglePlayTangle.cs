/*
 * Follows the same layout as AppleTangle: a Base64 payload, an integer table and an integer,
 * combined only when Data passes them to the same static helper.
 */
using System;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        public GooglePlayTangle()
        {
        }
		
        private static byte[] data = System.Convert.FromBase64String("UqYBZplNOfPvZ140kCq/vyqIgwrzhmYKqKqpk1Di5CxjO8Yb7D08W9I/MHh7KKTeS+bue3eCJIW/GnbYUSUeysI+DWZUKC8CCRgvMUrIIf7mw8vCZrHHz0tsvoxyZZ5dYBEJqbeZPU6wNETxXT7209C2LtnMYzTQkFVsWrgF/wiU4++xSGVNvO++W7Z0k6jt8PcK7w7PqmV7Qdz4yjzoYFXW2NfnVdbd1VXW1tdSyb6ksCUfgIdb7e2bf86K5+I3yM/sRiUek4rnVdb159rR3v1Rn1Eg2tbW1tLX1OCrfEqkL71qMn5bdGkXyPZLYBPomVqc8jGMLp8vb2ex6HPPlaEasjJx8cvOrRksMootub3qgSZgBZt09ydDOFdg4UFHLNXU1tfW");
        private static int[] order = new int[] { 7,11,6,6,5,6,10,12,11,11,12,12,12,13,14 };
        private static int key = 215;
		
		public static byte[] Data() {
			// Each call runs the helper again, and no result is kept between calls.
			return Obfuscator.DeObfuscate(data, order, key);
		}
    }
}
