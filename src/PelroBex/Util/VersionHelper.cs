using System;
using System.Collections.Generic;

namespace PelroBex.Util
{
    public class VersionHelper
    {
        /// <summary>
        /// Determines if the other version given is newer than
        /// this version.
        /// </summary>
        /// <param name="thisVersion">The current version string.</param>
        /// <param name="otherVersion">The version string to compare with.</param>
        /// <returns></returns>
        public static bool OtherVersionIsNewer(string thisVersion, string otherVersion)
        {
            // Missing or null versions go through NoNull before the split, and each dot-separated
            // piece becomes one number.
            string[] thisParts = StringHelper.NoNull(thisVersion).Split(new char[] { '.' });
            string[] otherParts = StringHelper.NoNull(otherVersion).Split(new char[] { '.' });

            List<int> thisNumbers = new List<int>();

            foreach (string part in thisParts)
            {
                try
                {
                    // int.Parse is not culture-neutral here; only FormatException is caught, so a
                    // part too big for int throws OverflowException out of this method.
                    thisNumbers.Add(int.Parse(part));
                }
                catch (FormatException)
                {
                    // Non-numeric parts count as 0, so "1.2beta" compares as "1.0" in that
                    // position.
                    thisNumbers.Add(0);
                }
            }

            List<int> otherNumbers = new List<int>();

            foreach (string part in otherParts)
            {
                try
                {
                    otherNumbers.Add(int.Parse(part));
                }
                catch (FormatException)
                {
                    // This part isn't numerical.
                    otherNumbers.Add(0);
                }
            }

            // Fix for differing lengths.
            while (otherNumbers.Count < thisNumbers.Count)
                otherNumbers.Add(0);

            // Padding with zeros makes "1.2" and "1.2.0" equal, e.g. 1.2 vs 1.2.1 compares [1,2,0]
            // with [1,2,1] and reports newer.
            while (thisNumbers.Count < otherNumbers.Count)
                thisNumbers.Add(0);

            // Compare each property.
            for (int i = 0; i < thisNumbers.Count; i++)
            {
                // Cool!  The current version is newer...
                if (otherNumbers[i] < thisNumbers[i])
                    return false;

                // Older than the last version.
                if (otherNumbers[i] > thisNumbers[i])
                    return true;
            }

            // Meaning they're probably equal, in which case there's nothing to update to.
            return false;
        }
    }
}
