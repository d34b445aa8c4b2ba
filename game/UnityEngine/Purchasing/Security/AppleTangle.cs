/*
 * Holds a fixed byte payload as Base64 text, together with an integer table and an integer. They
 * are exposed only through Data, which passes all three to a static helper and returns the byte
 * array that helper produces.
 */
using System;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// The constructor does nothing because every field is static, so an instance carries no
        /// state of its own.
        /// </summary>
        public AppleTangle()
        {
        }
		
        /// <summary>
        /// The static initializer decodes this once, before the class is first used. A malformed
        /// string would make that first access throw a TypeInitializationException.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("G1RdG09TXhtPU15VG1pLS1dSWFpy402kCC9emkyv8hY5ODo7Opi5Oh/Z0OqMS+Q0ftoc8cpWQ9bcjiws4g1E+rxu4pyiggl5wOPuSqVFmmmQmEqpfGhu+pQUeojDwNhL9t2Yd7AisuXCcFfOPJAZCznTIwXDazLoCA1hC1kKMAsyPThuPz0oOW5oCigNoncWQ4zWt6DnyEygyU3pTAt0+htaVV8bWF5JT1JdUlhaT1JUVRtLFXudzHx2RDNlCyQ9OG4mGD8jCy1EepOjwurxXacfUCrrmIDfIBH4JBG9c73MNjo6Pj47C1kKMAsyPThuXLQzjxvM8JcXG1RLjQQ6C7eMePRJWlhPUlheG0hPWk9eVl5VT0gVCx0LHz04bj8wKCZ6S0tXXht4XklPG3h6C7k6GQs2PTIRvXO9zDY6Ojo/PSg5bmgKKAsqPThuPzEoMXpLSzY9MhG9c73MNjo6Pj47OLk6OjtnPjs4uTo0Owu5OjE5uTo6O9+qkjJfDhgucC5iJoivzM2npfRrgfpja7RIulv9IGAyFKmJw39zy1sDpS7OQQu5Ok0LNT04biY0OjrEPz84OTpMTBVaS0tXXhVYVFYUWktLV15YWo4Bls80NTupMIoaLRVP7gc24FktuTo7PTIRvXO9zFhfPjoLuskLET1LV14baVRUTxt4egslLDYLDQsPCfIiSc5mNe5EZKDJHjiBbrR2ZjbKJKrgJXxr0D7WZUK/FtANmWx3btdZV14bSE9aVV9aSV8bT15JVkgbWgu5P4ALuTiYmzg5Ojk5OjkLNj0y+1gITMwBPBdt0OE0GjXhgUgidI67LxDrUnyvTTLFz1C2FXudzHx2RCS+uL4gogZ8DMmSoHu1F++KqynjaV5XUlpVWF4bVFUbT1NSSBtYXkkOCQoPCwgNYSw2CA4LCQsCCQoPC0IbWkhITlZeSBtaWFheS09aVVheVV8bWFRVX1JPUlRVSBtUXRtOSF4tCy89OG4/OCg2ektLV14baVRUTwsqPThuPzEoMXpLS1deG3JVWBUKV14bclVYFQodCx89OG4/MCgmekt+RSR3UGuterL/T1kwK7h6vAixujSmBsgQchMh88X1joI14mUn7fAGBh1cG7EIUcw2ufTl0JgUwmhRYF+Fz0ig1elfNPBCdA/jmQXCQ8RQ866lQTeffLBg7y0MCPD/NHb1L1LqYpw+Mkcse20qJU/ojLAYAHyY7lQ9CzQ9OG4mKDo6xD8+Czg6OsQLJhQLuvg9MxA9Oj4+PDk5C7qNIbqIk+dFGQ7xHu7iNO1Q75kfGCrMmpczZQu5Oio9OG4mGz+5OjMLuTo/Cz04biY1Py0/LxDrUnyvTTLFz1C2FxtYXklPUl1SWFpPXhtLVFdSWEIzED06Pj48OTotJVNPT0tIARQUTFJdUlhaT1JUVRt6Tk9TVElST0IKigtj12E/CbdTiLQm5V5IxFxlXodPUl1SWFpPXhtZQhtaVUIbS1pJT4wghqh5HykR/DQmjXanZVjzcLssPNdGAriwaBvoA/+KhKF0MVDEEMdLV14beF5JT1JdUlhaT1JUVRt6Tk9TVElST0IKLQsvPThuPzgoNnpLa5Gx7uHfx+syPAyLTk4a");
        private static int[] order = new int[] { 41,27,53,58,24,16,8,48,45,31,17,27,21,46,17,46,53,47,47,20,55,28,36,23,34,45,55,46,42,41,57,32,49,38,48,40,43,42,49,58,45,43,56,50,47,52,50,56,54,49,57,56,52,57,55,58,59,59,58,59,60 };
        private static int key = 59;
		
		/// <summary>
		/// Nothing is cached here, so every call repeats the helper's work on the same three
		/// fields.
		/// </summary>
		public static byte[] Data() {
			return Obfuscator.DeObfuscate(data, order, key);
		}
    }
}
